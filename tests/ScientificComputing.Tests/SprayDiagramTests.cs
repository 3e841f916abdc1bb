using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using SprayDiagram;
using Xunit;

namespace ScientificComputing.Tests
{
    public class SprayDiagramTests
    {
        /// <summary>
        /// This is the flow per nozzle, in m3/s.
        /// </summary>
        const double Flow = 0.001;

        // Loads a NozzleList.xml (spray angle in radians, flow in m3/s) into XMLFile.Instance and computes the pattern.
        // XMLFile's constructor, which reads %TEMP%\NozzleList.xml, shows a WPF MessageBox on errors and so can't be compiled
        // under Mono: the document is handed to its parser directly.
        private static Model Compute(string vessel, double sprayAngle, double critical, params string[] nozzles)
        {
            var doc = new XmlDocument();
            // "R" with the invariant culture writes the angle in radians with a '.' decimal point,
            // so it round-trips.
            doc.LoadXml("<Spray>" + vessel + "<Flow-Density Unit=\"mm/min\" Factor=\"60000\" Decimal-Places=\"2\"/>" +
                "<Nozzle-List SprayAngle=\"" + sprayAngle.ToString("R", CultureInfo.InvariantCulture) + "\" FlowPerNozzle=\"" + Flow + "\">" +
                string.Concat(nozzles.Select(n => "<Nozzle " + n + "/>")) + "</Nozzle-List></Spray>");
            var file = (XMLFile)FormatterServices.GetUninitializedObject(typeof(XMLFile));
            typeof(XMLFile).GetField("doc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(file, doc);
            typeof(XMLFile).GetMethod("ParseData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(file, null);
            // The object is installed as the singleton so that Model reads this document.
            typeof(XMLFile).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, file);
            // The 100 rows step the polar angle by π/100 (1.8°), and the 200 columns step round
            // the axis by 2π/200.
            Settings.GetSettings.Resolution = new Size(200, 100);
            var model = new Model();
            model.CreateSprayPattern(true, 0, critical, Color.Blue, Color.Red);
            return model;
        }

        [Fact]
        public void Sphere_CapUnderTheNozzleTakesAllItsFlow_OutlineAtTheCapEdge_Progress()
        {
            const string sphere = "<Vessel Type=\"Sphere\"><Diameter SI-Value=\"2\"/></Vessel>";
            // π/9 is 20°. The sphere's radius is 1, so z=3 puts the nozzle 2 m above the pole. Any
            // dry pixel is below the 1e-9 critical density.
            var model = Compute(sphere, Math.PI / 9, 1e-9, "x=\"0\" y=\"0\" z=\"3\"");
            var pixels = model.Vessel.pixels;

            // 20 degree cone from 2 m above the north pole: the cap to about 24 degrees is wet, the rest dry.
            Assert.True(pixels[0][0].FlowDensity > 0);
            // Row 20 is centred at 20.5 × 1.8° ≈ 37°, which is past the wet cap.
            Assert.Equal(0, pixels[20][0].FlowDensity);
            Assert.Equal(0, pixels[99][0].FlowDensity);
            double onSurface = 0;
            for (int i = 0; i < 100; i++)
                onSurface += pixels[i].Sum(p => p.FlowDensity) * Math.Sin((i + 0.5) * Math.PI / 100) * (Math.PI / 100) * (2 * Math.PI / 200);
            Assert.InRange(onSurface / Flow, 0.97, 1.03);
            // This is about the 2 m from the nozzle straight down to the pole.
            Assert.InRange(model.ConeCoverLength, 2.0, 2.1);

            // Dry pixels are below the critical density: warning colour; the densest pixel has the flow colour.
            Assert.Equal(Color.Red.ToArgb(), model.SprayPattern.Image.GetPixel(0, 99).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), model.SprayPattern.Image.GetPixel(0, 0).ToArgb());

            var sobel = new SobelFilter(pixels, Settings.GetSettings.Sensitivity);
            sobel.ApplyGradFilter();
            var column = Enumerable.Range(0, 100).Where(i => sobel.Result.GetPixel(50, i).ToArgb() == Color.Black.ToArgb()).ToArray();
            Assert.NotEmpty(column);
            // The cap edge at about 24° is near row 13 (24 / 1.8). The outline may sit a few rows
            // inside it.
            Assert.All(column, i => Assert.InRange(i, 10, 13));

            double percent = 0;
            int events = 0;
            model = new Model();
            model.CalculationProgressed += (s, e) => { events++; percent = e.percent; };
            // One progress event is raised per row, and the last one reports 1.0.
            model.CreateSprayPattern(true, 0, 0, Color.Blue, Color.Red);
            Assert.Equal(100, events);
            Assert.Equal(1.0, percent);
        }

        [Fact]
        public void VerticalCylinder_FacingPixelsInTheConeAreWet_TwoNozzlesAdd()
        {
            // 4 m high, 2 m across; 60 degree cones 2 m from the side, half a metre above and below the middle.
            const string cylinder = "<Vessel Type=\"Vertical-Cylinder\"><Height SI-Value=\"4\"/><Diameter SI-Value=\"2\"/></Vessel>";
            // π/3 is 60°.
            var upper = Compute(cylinder, Math.PI / 3, 0, "x=\"3\" y=\"0\" z=\"0.5\"").Vessel.pixels;
            Assert.True(upper[49][0].FlowDensity > 0);
            Assert.True(upper[49][30].FlowDensity > 0);
            // Column 100 is half way round, on the side facing away from the nozzle.
            Assert.Equal(0, upper[49][100].FlowDensity);
            Assert.Equal(0, upper[0][0].FlowDensity);
            Assert.Equal(0, upper[99][0].FlowDensity);

            // Rows 49 and 50 lie either side of the middle, so the lower nozzle gives row 49 what the upper gives row 50.
            var both = Compute(cylinder, Math.PI / 3, 0, "x=\"3\" y=\"0\" z=\"0.5\"", "x=\"3\" y=\"0\" z=\"-0.5\"").Vessel.pixels;
            // The two nozzles are mirror images about the middle, so their contributions add
            // exactly, within 12 places.
            Assert.Equal(upper[49][0].FlowDensity + upper[50][0].FlowDensity, both[49][0].FlowDensity, 12);
            Assert.Equal(0, both[49][100].FlowDensity);
        }

        [Fact]
        public void SobelFilter2_MarksPixelsBesideAStep()
        {
            // Density 0 left of column 5 and 1 from it on: the gradient of the Sobel magnitude is non-zero either side of the step.
            var pixels = Enumerable.Range(0, 10).Select(y => Enumerable.Range(0, 10).Select(x =>
                new CoordinatePixel(new c3(x, y, 0), new c3(0, 0, 1)) { FlowDensity = x >= 5 ? 1 : 0 }).ToList()).ToList();
            var sobel = new SobelFilter(pixels, 1);
            sobel.ApplyFilter2();
            // GetPixel takes x first, while pixels is indexed [y][x].
            Assert.Equal(Color.Black.ToArgb(), sobel.Result.GetPixel(3, 1).ToArgb());
            Assert.Equal(Color.White.ToArgb(), sobel.Result.GetPixel(1, 5).ToArgb());
        }
    }
}
