using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Microsoft.Win32;
using System.Windows.Threading;


namespace SprayDiagram
{
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window
	{
		// Creates a custom delegate to update the progress bar
		private delegate void UpdateProgressBarDelegate(System.Windows.DependencyProperty dp, Object value);

		// Programme's CAD diagram
		Diagram diagram = null;

		// Downcasts bound delegate to public visibility as a delegate type containing the identifically argumented method we wish to call.
		// In other words, "make a public delegate out of the SetValue method, which expects a dependency property and a value as 
		//					  its signature
		// Then assign it to a variable that we can reference while the Counter property is incremented
		private UpdateProgressBarDelegate updateProgressBar;

		// Stores the current user defined flow rate
		private FlowDensity userDefinedFlowRate;

		// Constructor
		public Window1()
		{
			// updateProgressBar wraps progressBar.SetValue so progress can be set through the
			// Dispatcher.
			InitializeComponent();

			// Create an instance of the delegate
			updateProgressBar = new UpdateProgressBarDelegate(progressBar.SetValue);

			// Define the property of view for our 3D viewport
			PoV pov = new PoV();

			// Apply the transform to the camera
			pov.EventSource = this.OTT;
			this.camera.Transform = pov.Transform;

			// Get the diagram from the GUI
			diagram = this.Resources["diagram"] as Diagram;
		}

		// Define global variable for model
		Model model;

		// Button click event handler to copy the spray diagram to the clipboard
		private void copyToClipboardButton_Click(object sender, RoutedEventArgs e)
		{
			// Copy the diagram to the clipboard
			if (diagram != null)
				Clipboard.SetImage(diagram.BitmapSource);
		}

		// Start button click event handler to run code for spray drawing
		private void start_Click(object sender, RoutedEventArgs e)
		{
			// A user defined density is typed in the unit the diagram shows; a text that isn't a number is invalid
			if ((bool)UserDefinedRadio.IsChecked)
				Settings.GetSettings.CriticalFlowDensity = new FlowDensity(
					double.TryParse(critFlow.Text, out double typed) ? typed / XMLFile.Instance.ToUnitFactor : double.NaN);

			// Start the spray calculation
			if (Settings.CheckSettings())
				Generate();
			else
				MessageBox.Show("Invalid settings");
		}

		// Generate calls to define spray model
		private void Generate()
		{
			int resolution = Convert.ToInt32(this.resolution.Value);

			// Compute the new spray pattern and store it under the Model class
			// Bind the progress bar progress text to the events handler
			model = new Model();

			// The bar restarts at 0 for each run; each progress event adds 1, and reaching Maximum
			// returns it to 0.
			progressBar.Value = 0;
			model.CalculationProgressed += new ProgressEventHandler(model_CalculationProgressed);

			// Initialize the spray pattern
			model.CreateSprayPattern(
				true,
				0,
				Settings.GetSettings.CriticalFlowDensity.SIValue,
				Settings.GetSettings.FlowColour,
				Settings.GetSettings.WarningColour);

			// Associate the spray pattern - FlowBitmap with the diagram class
			diagram.Density = model.SprayPattern.Image;

			// Check which spray pattern to use
			if ((bool)densityRadio.IsChecked)
			{
				diagram.Bitmap = this.diagram.Density;
				// Outlines of an earlier pattern are worked out again when their view is chosen
				diagram.Outline = diagram.DensityOutline = null;
			}
			// Perform the Sobel algorithm, to detect edges in the image, on either the original
			// spray pattern or on the outlined version, depending on which radial box was last
			// pressed
			else
			{
				// Edge detection works on the vessel's pixel grid, not on a bitmap; its result
				// becomes the outline image.
				SobelFilter edgeDetect = new SobelFilter(this.model.Vessel.pixels, Settings.GetSettings.Sensitivity); 
				edgeDetect.ApplyGradFilter();
				diagram.Outline = edgeDetect.Result;
				
				// The outline is drawn onto a clone so Density itself stays unmarked.
				diagram.DensityOutline = (Bitmap)diagram.Density.Clone();
				edgeDetect.ApplyGradFilter(0, diagram.DensityOutline);
				// Associate the outlined spray pattern - FlowBitmap with the diagram class
				if ((bool)this.bothRadio.IsChecked)
				{
					diagram.Bitmap = diagram.DensityOutline;
				}				
				else if ((bool)this.outlineRadio.IsChecked)
				{
					diagram.Bitmap = diagram.Outline;
				}
			}
			// Associate the original spray pattern
			model.SprayPattern.Image = diagram.Bitmap;

			// Create the flow image bitmap
			this.PatternImage.Source = diagram.BitmapSource;

			// Create the 3D vessel
			CreateVessel();

			// Center the vessel
			Rect3D visualBounds = (diagram3D.Children[0] as ModelVisual3D).Content.Bounds;
			// Backs the camera off along X until the vessel's height, scaled by the viewport
			// aspect, fills the field of view, plus half its X extent. E.g. SizeZ 2, square view,
			// 90°: 0.5·2/tan 45° = 1, plus 0.5·SizeX. Needs the vessel added by CreateVessel as
			// the first child.
			double cameraDistance = 0.5 * (visualBounds.SizeZ * m3DView.ActualWidth / m3DView.ActualHeight) / Math.Tan(0.5 * camera.FieldOfView * Math.PI / 180) + 0.5 * visualBounds.SizeX;
			camera.Position = new Point3D(cameraDistance, 0.0, 0.0);

			Cones();
		}

		// Creates a 3 Dimensional model of the vessel.
		private void CreateVessel()
		{
			// Does nothing before the first Generate; otherwise replaces the earlier vessel.
			if (model != null)
			{
				int quality = Settings.GetSettings.Quality;

				// Clear the previous drawn vessel
				diagram3D.Children.Clear();

				// quality sets the mesh divisions; the second count is doubled for the sphere, and
				// cylinders get 2 × quality.
				switch (XMLFile.Instance.VesselType)
				{
					case VesselTypeEnum.Type.SPHERE :
						// Create sphere the centre of 3d viewport center
						diagram3D.Children.Add(new Sphere(0.5 * XMLFile.Instance.VesselDimensions[0], quality, 2 * quality, model.SprayPattern));
						break;

					case VesselTypeEnum.Type.VERTICAL_CYLINDER :
						// Create cylinder the centre of 3d viewport center (vertical)
						diagram3D.Children.Add(new VerticalCylinder(0.5 * XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[0], 2 * quality, 1, model.SprayPattern));
						break;

					case VesselTypeEnum.Type.HORIZONTAL_CYLINDER :
						// Create cylinder the centre of 3d viewport center (horizontal)
						diagram3D.Children.Add(new HorizontalCylinder(0.5 * XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[0], 2 * quality, 1, model.SprayPattern));
						break;
					case VesselTypeEnum.Type.RECTANGULAR_AREA:
						// Create rectangular area in the centre of 3d viewport
						diagram3D.Children.Add(new RectangularArea(XMLFile.Instance.VesselDimensions[0], XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[2], model.SprayPattern));
						break;
					// Other vessel types add nothing, leaving diagram3D empty.
					default :
						break;
				}
			}
		}

		// Updates the progress bar and text when the event is triggered
		void model_CalculationProgressed(object sender, CalculationEventArgs e)
		{
			// Update the progress bar by invoking the delegate from the main thread with argument of lower priority
			this.Dispatcher.Invoke(updateProgressBar, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, ++progressBar.Value });

			// Check if calculation is complete 
			if (this.progressBar.Value == this.progressBar.Maximum)
			{
				// Resetting here lets the next run start from 0.
				progressBar.Value = 0;
				progressText.Text = "Ready";
			}
			else
				progressText.Text = String.Format("Calculating flow: {0:p2}", e.percent);
		}

		// Performs the action of the save image button
		private void saveImageButton_Click(object sender, RoutedEventArgs e)
		{
			// Save the diagram
			if (diagram != null)
			{
				SaveFileDialog saveDialog = new SaveFileDialog();

				saveDialog.DefaultExt = ".png";
				saveDialog.FileName = @"";
				saveDialog.Filter = @"PNG image (.png)|*.png|Bitmap images (.bmp)|*.bmp|JPEG images (.jpg)|*.jpg";
				saveDialog.ShowDialog();

				// FileName was set empty above, so an empty name means the dialog was cancelled.
				if (saveDialog.FileName != "")
				{
					// Saves the the spray pattern with the given file format
					FileStream outputStream = (FileStream)saveDialog.OpenFile();

					// FilterIndex is 1-based in Filter order: PNG, BMP, JPEG. The image saved is
					// the one currently shown.
					switch(saveDialog.FilterIndex) {
						case 1:
							model.SprayPattern.Image.Save(outputStream, ImageFormat.Png);
							break;
						case 2:
							model.SprayPattern.Image.Save(outputStream, ImageFormat.Bmp);
							break;
						case 3:
							model.SprayPattern.Image.Save(outputStream, ImageFormat.Jpeg);
							break;
					}
					outputStream.Close();
				}
			}
		}

		// Adds cones of specified angle at nozzle locations indicating the spray covered area
		private void Cones()
		{
			// Cones are rebuilt only while checked; unchecking clears them.
			if ((bool)conesCheckBox.IsChecked && diagram != null)
			{
				nozzles3D.Children.Clear();

				int r = Settings.GetSettings.ConeColour.R;
				int g = Settings.GetSettings.ConeColour.G;
				int b = Settings.GetSettings.ConeColour.B;

				// Alpha comes from the settings, not from the chosen colour.
				System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(Settings.GetSettings.Alpha, (byte) r, (byte) g, (byte) b);

				foreach (Nozzle nozzle in XMLFile.Instance.NozzleList)
				{
					Vector3D nozzlePosition = new Vector3D();
					nozzlePosition.X = nozzle.Position.x;
					nozzlePosition.Y = nozzle.Position.y;
					nozzlePosition.Z = nozzle.Position.z;

					// Cones will drawn to indicate adverage throw
					switch (XMLFile.Instance.VesselType)
					{
						case VesselTypeEnum.Type.SPHERE :
							// Length is ConeLength times the model's cover length. The fourth
							// vector is the origin for a sphere, (0,0,z) on a vertical cylinder's
							// axis, (0,y,0) on a horizontal one's, (x,y,0) for a rectangular area.
							nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, nozzlePosition, new Vector3D(0.0, 0.0, 0.0), color));
							break;
						case VesselTypeEnum.Type.VERTICAL_CYLINDER :
							nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, nozzlePosition, new Vector3D(0.0, 0.0, nozzlePosition.Z), color));
							break;
						case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
							nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, nozzlePosition, new Vector3D(0.0, nozzlePosition.Y, 0.0), color));
							break;
						case VesselTypeEnum.Type.RECTANGULAR_AREA:
							nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, nozzlePosition, new Vector3D(nozzlePosition.X, nozzlePosition.Y, 0.0), color));
							break;
					}
				}
			}
			else if (conesCheckBox.IsChecked == false)
				nozzles3D.Children.Clear();
		}

		// Draws an arrow to indicate up
		private void Arrow()
		{
			arrow.Children.Clear();

			if ((bool)arrowCheckBox.IsChecked)
			{
				// Sized from 80% of the vessel height, e.g. height 10: shaft 8 with radius 0.08,
				// cone 0.8 long; needs a vessel in diagram3D.
				double height = 0.8 * (diagram3D.Children[0] as ModelVisual3D).Content.Bounds.SizeZ;
				arrow.Children.Add(new VerticalCylinder(height / 100, height, 6, 1, System.Windows.Media.Color.FromArgb(75,  0, 0, 0)));
				arrow.Children.Add(new Cone(height / 10, Math.PI * 0.2, new Vector3D(0.0, 0.0, 0.5 * height + height/10), new Vector3D(0.0, 0.0, 0.0), System.Windows.Media.Color.FromArgb(75, 0, 0, 0)));
				arrow.Transform = new TranslateTransform3D(0, 0, 0.5 * height + 0);
			}
		}
		
		// Calls the draw cones function
		private void conesCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Cones();
		}

		// Opens the form to set the colour of the output
		private void colourButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				Settings.GetSettings.FlowColour = dlg.Color;
		}

		// Opens the form to set the colour of the warning message
		private void warnColourButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				Settings.GetSettings.WarningColour = dlg.Color;
		}

		// Generates the diagram on startup
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			// Runs after the first render so m3DView's ActualWidth and ActualHeight, used for the
			// camera distance, are no longer zero.
			Generate();
		}

		// Changes the critical flow rate to NFPA if it gets checked
		private void NFPA_Checked(object sender, RoutedEventArgs e)
		{
			// Keeps the last user value so choosing user-defined again restores it.
			userDefinedFlowRate = Settings.GetSettings.CriticalFlowDensity;
			Settings.GetSettings.CriticalFlowDensity = Model.NFPA;
		}

		// Changes the critical flow rate to the user defined value if it gets checked
		private void UserDefinedRadio_Checked(object sender, RoutedEventArgs e)
		{
			Settings.GetSettings.CriticalFlowDensity = userDefinedFlowRate;		
		}

		// Redraws the cones with the latest cone length value
		private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			Cones();
		}

		// Sets flow value tooltip
		private void PatternImage_MouseMove(object sender, MouseEventArgs e)
		{
			// Set to relative for horizontal and vertical offset
			tt.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative; 
			// Get mouse position during mousemove event
			System.Windows.Point point = e.GetPosition(sender as IInputElement);
			// Set the point position relative to the mouse pointer
			tt.HorizontalOffset = point.X + 15;
			tt.VerticalOffset = point.Y + 15;

			// Gets the y value of the mouse position
			int y = (int)(point.Y * Settings.GetSettings.Resolution.Height / PatternImage.ActualHeight);
			// Gets the x value of the mouse position
			int x = (int)(point.X * Settings.GetSettings.Resolution.Width / PatternImage.ActualWidth);

			// x and y scale the mouse position to the pixel grid, e.g. 100 px down a 400 px high
			// image at resolution height 200 gives row 50. Positions beyond the grid show zero.
			FlowDensity fDensity;

			// Bounds checking of array to prevent crashes
			if (y < model.Vessel.pixels.Count && x < model.Vessel.pixels[y].Count)
				fDensity = new FlowDensity(model.Vessel.pixels[y][x].FlowDensity);
			else
				fDensity = new FlowDensity(0.0);

			// Shown in the diagram's unit with its decimal format.
			string fd = fDensity.UserUnitsValue.ToString(XMLFile.Instance.DecimalFormat);
			tt.Content = fd + " " + XMLFile.Instance.Unit;
		}

		// Re-draws the vessel with colour contouring at a higher quality and also redraws cones.
		private void refreshQuality_Click(object sender, RoutedEventArgs e)
		{
			CreateVessel();            
			Cones();
		}

		// Displays the Normal Spray Pattern and re-draws the vessel with it.
		private void densityRadio_Checked(object sender, RoutedEventArgs e)
		{
			// diagram stays null until the constructor has read it from the resources.
			if (this.diagram != null)
			{
				diagram.Bitmap = this.diagram.Density;
				model.SprayPattern.Image = diagram.Bitmap;
				this.PatternImage.Source = diagram.BitmapSource;
				CreateVessel();
			}
		}

		// Displays the Outline Spray Pattern and re-draws the vessel with it.
		private void outlineRadio_Checked(object sender, RoutedEventArgs e)
		{
			if (diagram != null)
			{
				// The cached outline is reused only when its size matches the current bitmap;
				// otherwise, or after a density run cleared it, edge detection runs again.
				if (diagram.Outline != null && diagram.Bitmap.Size == diagram.Outline.Size)
				{
					diagram.Bitmap = diagram.Outline;
					model.SprayPattern.Image = diagram.Bitmap;
					this.PatternImage.Source = diagram.BitmapSource;
					CreateVessel();
				}
				else
					refreshEdgeDetection();
			}
		}

		// Displays the Spray Pattern together with its outline and re-draws the vessel with it.
		private void bothRadio_Checked(object sender, RoutedEventArgs e)
		{
			if (diagram != null)
			{
				if (diagram.DensityOutline != null && diagram.Bitmap.Size == diagram.DensityOutline.Size)
				{
					diagram.Bitmap = diagram.DensityOutline;
					model.SprayPattern.Image = diagram.Bitmap;
					this.PatternImage.Source = diagram.BitmapSource;
					CreateVessel();
				}
				else
					refreshEdgeDetection();
			}
		}

		// Brings up the print dialog for the printing of the flow diagram.
		// Workaround to print visuals. A new drawing visual is created and
		// the source/image is renedered onto the drawing visual as an image.
		// The drawing visual is then printed.
		private void printButton_Click(object sender, RoutedEventArgs e)
		{
			PrintDialog printDialog = new PrintDialog();
			
			if (PatternImage.Source != null)
			{
				if ((bool)printDialog.ShowDialog())
				{
					DrawingVisual drawingVisual = new DrawingVisual();
						
					using (DrawingContext drawingContext = drawingVisual.RenderOpen())
					{
						// Values should be rotated as necessary
						double printableWidthToHeightRatio = printDialog.PrintableAreaWidth / printDialog.PrintableAreaHeight;
						// E.g. page 800×1000 (0.8) and image 400×300 (1.33): the image is rotated,
						// width 750 and height 562.5, centred.
						double imageWidthToHeightRatio = Settings.GetSettings.Resolution.Width / (double) Settings.GetSettings.Resolution.Height;

						// A page proportionally wider than the image takes it upright at 90% of
						// the page height; otherwise it is rotated 90° about the page centre with
						// its width at 75% of the page height.
						if (printableWidthToHeightRatio > imageWidthToHeightRatio)
						{
							double height = 0.9 * printDialog.PrintableAreaHeight;
							double width = height * imageWidthToHeightRatio;
							double x = 0.5 * (printDialog.PrintableAreaWidth - width);
							double y = 0.5 * (printDialog.PrintableAreaHeight - height);

							drawingContext.DrawImage(diagram.BitmapSource, new Rect(x, y, width, height));
						}
						else
						{
							double width = 0.75 * printDialog.PrintableAreaHeight;
							double height = width / imageWidthToHeightRatio;
							double x = 0.5 * (printDialog.PrintableAreaWidth - width);
							double y = 0.5 * (printDialog.PrintableAreaHeight - height);

							drawingContext.PushTransform(new RotateTransform(90, 0.5 * printDialog.PrintableAreaWidth, 0.5 * printDialog.PrintableAreaHeight));
							drawingContext.DrawImage(diagram.BitmapSource, new Rect(x, y, width, height));
						}						
					}

					// Print the dialog
					printDialog.PrintVisual(drawingVisual, "Spray Pattern");
				}
			}
		}

		// Draws the 3D arrow indicating up
		private void arrowCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Arrow();
		}

		// Resets the 3D camera zoom position
		private void resetViewButton_Click(object sender, RoutedEventArgs e)
		{
			// Define the property of view for our 3D viewport
			PoV pov = new PoV();

			// Apply the transform to the camera
			pov.EventSource = this.OTT;
			this.camera.Transform = pov.Transform;

			// Same framing as after Generate; needs the vessel as the first child.
			Rect3D visualBounds = (diagram3D.Children[0] as ModelVisual3D).Content.Bounds;
			double cameraDistance = 0.5 * (visualBounds.SizeZ * m3DView.ActualWidth / m3DView.ActualHeight) / Math.Tan(0.5 * camera.FieldOfView * Math.PI / 180) + 0.5 * visualBounds.SizeX;
			camera.Position = new Point3D(cameraDistance, 0.0, 0.0);
		}

		// Refreshes the edge detection algorithm
		private void refreshSensitivity_Click(object sender, RoutedEventArgs e)
		{
			refreshEdgeDetection();
		}

		/// <summary>
		/// Refreshes the edge detection algorithm and chooses which bitmap to display by base
		/// on started check boxes
		/// </summary>
		private void refreshEdgeDetection()
		{
			// Needs the model from an earlier Generate; both outline images are recomputed
			// whichever view is chosen.
			SobelFilter edgeDetect = new SobelFilter(this.model.Vessel.pixels, Settings.GetSettings.Sensitivity);
			edgeDetect.ApplyGradFilter();
			diagram.Outline = edgeDetect.Result;

			// Associate the colourized pattern with the diagram
			diagram.DensityOutline = (Bitmap)diagram.Density.Clone();
			edgeDetect.ApplyGradFilter(0, diagram.DensityOutline);

			// Associate the outlined spray pattern - FlowBitmap with the diagram class
			if ((bool)this.bothRadio.IsChecked)
				diagram.Bitmap = diagram.DensityOutline;

			else if ((bool)this.densityRadio.IsChecked)
				diagram.Bitmap = this.diagram.Density;

			else if ((bool)this.outlineRadio.IsChecked)
				diagram.Bitmap = diagram.Outline;

			// Associate the original spray pattern
			model.SprayPattern.Image = diagram.Bitmap;

			// Create the flow image bitmap
			this.PatternImage.Source = this.diagram.BitmapSource;

			// Create the 3D vessel
			this.CreateVessel();
		}

		// Opens the form to set the colour of the cone
		private void coneColourButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				Settings.GetSettings.ConeColour = dlg.Color;
			// Cones are redrawn even when the dialog is cancelled.
			Cones();
		}
	}

	// Converter to convert boolean value to inverse value for binding.
	internal class BooleanBindingConverter : IValueConverter
	{
		/// <summary>
		/// Negates in both directions; value must be a bool, and a null throws on unboxing.
		/// </summary>
		public object  Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}
	}
}
