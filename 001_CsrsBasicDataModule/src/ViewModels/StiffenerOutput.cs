namespace Csrs.BasicDataModule.ViewModels
{
    using System.ComponentModel;

    /// <summary>
    /// Class of calculation result of Stiffener
    /// </summary>
    public class StiffenerOutput : INotifyPropertyChanged
    {
        /// <summary>
        /// Every field starts as null, so each getter returns null until its setter has run once;
        /// after any set, the numeric values are never null.
        /// </summary>
        private double? m_value1;
        private double? m_value2;
        private double? m_value3;
        private double? m_value4;
        private double? m_value5;
        private double? m_value6;
        private double? m_value8;
        private string m_value7;

        /// <summary>
        /// Gets or sets Value8
        /// </summary>
        public double? Value8
        {
            get { return m_value8; }
            set
            {
                m_value8 = value;

                // if value is null then set the value to zero (0).
                if (!m_value8.HasValue)
                {
                    m_value8 = 0.0;
                }

                // The event is raised on every set, even when the value is unchanged. The name
                // string must match the property name exactly, or bound screens will not refresh.
                OnPropertyChanged("Value8");
            }
        }

        /// <summary>
        /// Gets or sets Value1
        /// </summary>
        public double? Value1
        {
            get { return m_value1; }
            set
            {
                m_value1 = value;

                // if value is null then set the value to zero (0).
                if (!m_value1.HasValue)
                {
                    m_value1 = 0.0;
                }

                OnPropertyChanged("Value1");
            }
        }

        /// <summary>
        /// Gets or sets Value2
        /// </summary>
        public double? Value2
        {
            get { return m_value2; }
            set
            {
                m_value2 = value;

                // if value is null then set the value to zero (0).
                if (!m_value2.HasValue)
                {
                    m_value2 = 0.0;
                }

                OnPropertyChanged("Value2");
            }
        }

        /// <summary>
        /// Gets or sets Value3
        /// </summary>
        public double? Value3
        {
            get { return m_value3; }
            set
            {
                m_value3 = value;

                // if value is null then set the value to 90.
                if (!m_value3.HasValue)
                {
                    // Value3 alone falls back to 90 rather than 0, so a null here reads back as
                    // 90.
                    m_value3 = 90.0;
                }

                OnPropertyChanged("Value3");
            }
        }

        /// <summary>
        /// Gets or sets Value4
        /// </summary>
        public double? Value4
        {
            get { return m_value4; }
            set
            {
                m_value4 = value;

                // if value is null then set the value to zero (0).
                if (!m_value4.HasValue)
                {
                    m_value4 = 0.0;
                }

                OnPropertyChanged("Value4");
            }
        }

        /// <summary>
        /// Gets or sets Value5
        /// </summary>
        public double? Value5
        {
            get { return m_value5; }
            set
            {
                m_value5 = value;

                // if value is null then set the value to zero (0).
                if (!m_value5.HasValue)
                {
                    m_value5 = 0.0;
                }

                OnPropertyChanged("Value5");
            }
        }

        /// <summary>
        /// Gets or sets Value6
        /// </summary>
        public double? Value6
        {
            get { return m_value6; }
            set
            {
                m_value6 = value;

                // if value is null then set the value to zero (0).
                if (!m_value6.HasValue)
                {
                    m_value6 = 0.0;
                }

                OnPropertyChanged("Value6");
            }
        }

        /// <summary>
        /// Gets or sets Value7
        /// </summary>
        public string Value7
        {
            get { return m_value7; }
            set
            {
                m_value7 = value;
                // Unlike the numeric values, a null text result is stored as given, with no
                // default.
                OnPropertyChanged("Value7");
            }
        }

        // The plate and corrosion row of the stiffener screen under its column names: plate
        // width, plate thickness (and as text), plate angle and the flange, web and plate corrosions.
        public double? Width { get => Value1; set => Value1 = value; }
        public double? PlateThickness { get => Value2; set => Value2 = value; }
        public double? PlateAngle { get => Value3; set => Value3 = value; }
        public double? FlangeCorrosion { get => Value4; set => Value4 = value; }
        public double? WebCorrosion { get => Value5; set => Value5 = value; }
        public double? PlateCorrosion { get => Value6; set => Value6 = value; }
        public string TotalPontoon { get => Value7; set => Value7 = value; }
        // An end profile's output row: the web height at the notch and the web depth.
        public double? HwThreeNotch { get => Value1; set => Value1 = value; }
        public double? WebDepth { get => Value2; set => Value2 = value; }
        // A PMA's output row: its width, depth, spacing, centre web, top flange thickness, long web, effective depth and weight.
        public double? StiffWidth { get => Value1; set => Value1 = value; }
        public double? StiffDepth { get => Value2; set => Value2 = value; }
        public double? Spacing { get => Value3; set => Value3 = value; }
        public double? CenterWeb { get => Value4; set => Value4 = value; }
        public double? TopFlangeThickness { get => Value5; set => Value5 = value; }
        public double? LongWeb { get => Value6; set => Value6 = value; }
        public double? EffectiveDepth { get => Value8; set => Value8 = value; }
        public string Weight { get => Value7; set => Value7 = value; }
        /// <summary>The first result of a calculation row.</summary>
        public double? Value { get => Value1; set => Value1 = value; }

        /// <summary>
        /// property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a listener that unsubscribes between the
            // null check and the call cannot make the call fail on a null delegate.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                // Listeners run in order on the caller's thread before the setter returns.
                handler(this, args);
            }
        }
    }
}
