/*
 * Keeps display and analysis settings in one shared instance, created on first read, and raises
 * PropertyChanged only when a stored value actually changes, so bound controls can follow it. Two
 * pairs of properties are linked through logarithmic scales: Quality with QualityControl, and
 * Sensitivity with SensitivityControl. In each pair the control value suits a slider and the other
 * value is derived from it. The constructor sets its defaults through the setters, and the
 * starting resolution depends on the vessel type loaded when the instance is first created.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace SprayDiagram
{
    public class Settings : INotifyPropertyChanged
    {
        private byte alpha;
        /// <summary>
        /// CheckSettings reads this field directly, so GetSettings must have been read at least
        /// once before it is called.
        /// </summary>
        private static Settings instance;
        private double iterations;
        private bool outline;
        private int quality;
        private double qualityControl;
        private double waterTransparency;
        private double coneLength;
        private double sensitivity;
        private Size resolution;
        private System.Drawing.Color coneColour;
        private System.Drawing.Color flowColour;
        private System.Drawing.Color warningColour;
        private FlowDensity criticalFlowDensity;

        public byte Alpha
        {
            get
            {
                return alpha;
            }

            set
            {
                // The value is compared before it is assigned, so setting a value that is already
                // stored raises no event.
                if (alpha != value)
                {
                    alpha = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Alpha"));
                }
            }
        }

        public static Settings GetSettings
        {
            get
            {
                if (instance == null)
                {
                    instance = new Settings();
                }
                return instance;
            }

        }

        public double Iterations
        {
            get
            {
                return iterations;
            }

            set
            {
                if (iterations != value)
                {
                    iterations = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Iterations"));
                }
            }
        }

        public bool Outline
        {
            get
            {
                return outline;
            }

            set
            {
                if (outline != value)
                {
                    outline = value;

                    OnPropertyChanged(new PropertyChangedEventArgs("Outline"));
                }
            }
        }

        public int Quality
        {
            get
            {
                return quality;
            }

            set
            {
                if (quality != value)
                {
                    quality = value;
                    // This keeps the control on a log scale: Quality 8 gives log2(8)/3 - 1 = 0,
                    // and Quality 64 gives 1. A Quality of 0 makes Math.Log return negative
                    // infinity. Both names are raised because bindings to either property depend
                    // on the pair.
                    qualityControl = (Math.Log(value, 2)/3)-1;
                    OnPropertyChanged(new PropertyChangedEventArgs("QualityControl"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Quality"));
                }
            }
        }

        public double QualityControl
        {
            get
            {
                return qualityControl;
            }

            set
            {
                // The doubles are compared with a tolerance, so only an essentially identical
                // value is skipped.
                if(Math.Abs(qualityControl - value) > Double.Epsilon)
                {
                    qualityControl = value;
                    // This inverts the Quality setter and truncates to int. The constructor's 0.6
                    // gives 2^4.8 ≈ 27.86, stored as 27, so Quality and QualityControl need not
                    // round-trip exactly.
                    quality = (int)Math.Pow(2, (3*(value + 1)));
                    OnPropertyChanged(new PropertyChangedEventArgs("Quality"));
                    OnPropertyChanged(new PropertyChangedEventArgs("QualityControl"));
                }
            }
        }

        public double WaterTransparency
        {
            get
            {
                return waterTransparency;
            }

            set
            {
                if (waterTransparency != value)
                {
                    waterTransparency = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("WaterTransparency"));
                }
            }
        }

        public double ConeLength
        {
            get
            {
                return coneLength;
            }

            set
            {
                if(value != coneLength)
                {
                    coneLength = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ConeLength"));
                }
            }
        }

        /// <summary>
        /// This property is read-only and changes only through SensitivityControl.
        /// </summary>
        public double Sensitivity
        {

            get
            {
                return sensitivity;
            }
        }

        public double SensitivityControl
        {
            get
            {
                // Maps a sensitivity of 0..1 onto 0..1 on a base-100 log scale: sensitivity 0
                // gives 0 and sensitivity 1 gives 1.
                return Math.Log(99 * sensitivity + 1, 100);
            }


            set
            {
                if(value != SensitivityControl)
                {
                    // This is the inverse mapping: 0.7 gives (100^0.7 - 1)/99 = (25.12 - 1)/99 ≈
                    // 0.244. Only the SensitivityControl name is raised.
                    sensitivity = ((Math.Pow(100, value)-1)/99);
                    OnPropertyChanged(new PropertyChangedEventArgs("SensitivityControl"));
                }
            }
        }

        public Size Resolution
        {
            get
            {
                return resolution;
            }

            set
            {
                if (value != resolution)
                {
                    resolution = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Resolution"));
                }
            }
        }


        // Colours

        public System.Drawing.Color ConeColour
        {

            set
            {
                if(value != coneColour)
                {
                    coneColour = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ConeColour"));
                }
            }
            get
            {
                return coneColour;
            }
        }

        public System.Drawing.Color FlowColour
        {

            set
            {
                if (value != flowColour)
                {
                    flowColour = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("FlowColour"));
                }
            }
            get
            {
                return flowColour;
            }
        }

        public System.Drawing.Color WarningColour
        {

            set
            {
                if (value != warningColour)
                {
                    warningColour = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("WarningColour"));
                }
            }
            get
            {
                return warningColour;
            }
        }

        public FlowDensity CriticalFlowDensity
        {

            set
            {
                // Change detection compares only SIValue, so a new FlowDensity with the same SI
                // value is not stored.
                if(value.SIValue != criticalFlowDensity.SIValue)
                {
                    criticalFlowDensity = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CriticalFlowDensity"));
                }
            }

            get
            {
                return criticalFlowDensity;
            }
        }



        Settings()
        {
            // These setters run before any handler can be attached, so they raise nothing.
            FlowColour = Color.Blue;
            WarningColour = Color.Red;
            ConeColour = Color.FromArgb(0, 64, 128);

            // The result depends on XMLFile.Instance.VesselType at first access; for a sphere, 200
            // gives 400 x 200.
            Resolution = ResolutionFromInt.Get(200);
            ConeLength = 0.4;
            qualityControl = 0.0;
            QualityControl = 0.6;
            SensitivityControl = 0.7;
            // Alpha is assigned to the field directly, so no Alpha change is raised.
            alpha = 80;
        }

        public static bool CheckSettings()
        {
            bool isValid = true;
            // The test is a negated >=, so a NaN SI value also counts as invalid, because every
            // comparison with NaN is false.
            if(!(instance.criticalFlowDensity.SIValue >= 0))
            {
                //invalid input
                isValid = false;
            }

            return isValid;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }

        }
    }
}
