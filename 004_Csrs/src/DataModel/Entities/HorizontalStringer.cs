using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Holds one stringer's editable values as registered data attributes, so each value carries
    /// its own name, validation and input type for display.
    /// </summary>
    public class HorizontalStringer : BaseItem
    {
        #region Private variables

        //! Added to store Horizontal Stringer id.
        private DataAttribute<int> m_stringerID;

        //! Added to store Horizontal Stringer name.
        private DataAttribute<string> m_horizontalStringerName;

        //! Added to store Horizontal Stringer Depth.
        private NDataAttribute<double> m_depth;

        //! Added to store Horizontal Stringer out board bracket  name.
        private DataAttribute<string> m_outBoardBracketName;

        //! Added to store Horizontal Stringer out board bracket  switch.
        private DataAttribute<bool> m_outBoardBracketSwitch;

        //! Added to store Horizontal Stringer in board bracket name.
        private DataAttribute<string> m_inBoardBracketName;

        //! Added to store Horizontal Stringer in board bracket switch.
        private DataAttribute<bool> m_inBoardBracketSwitch;

        //! Added to store Horizontal Stringer Distance Y value.
        private NDataAttribute<double> m_distanceY;

        //! Added to store Horizontal Stringer start X coordinate.
        private NDataAttribute<double> m_startX;

        //! Added to store Horizontal Stringer start Y coordinate.
        private NDataAttribute<double> m_startY;

        //! Added to store Horizontal Stringer start Z coordinate.
        private NDataAttribute<double> m_startZ;

        //! Added to store Horizontal Stringer end X coordinate.
        private NDataAttribute<double> m_endX;

        //! Added to store Horizontal Stringer end Y coordinate.
        private NDataAttribute<double> m_endY;

        //! Added to store Horizontal Stringer end Z coordinate.
        private NDataAttribute<double> m_endZ;

        //! Added to store HorizontalStringer Thickness.
        private DataAttribute<double> m_thickness;

        //! Added to store transverse stiffeners id list.
        private int[] m_refTransStiffenerIdList;

        #endregion Private variables

        /// <summary>
        /// Constructor for HorizontalStringer
        /// </summary>
        public HorizontalStringer()
        {
            // The registered names are the keys the base class uses for these values, so renaming
            // one here separates it from anything that looks the value up by that name.
            m_stringerID = RegisterNewProperty<int>("StringerID");
            // The name is registered as a string input, so it can be edited as text; the id above
            // is registered with defaults only.
            m_horizontalStringerName = RegisterNewProperty<string>("HorizontalStringerName", null, "", true, null, EnumInputType.String);
            // Depth and DistanceY use the nullable registration, so they can stay unset until
            // entered, and they are registered as double inputs.
            m_depth = RegisterNewNullProperty<double>("Depth", null, "", true, "", EnumInputType.Double);
            m_outBoardBracketName = RegisterNewProperty<string>("OutBoardBracketName");
            m_outBoardBracketSwitch = RegisterNewProperty<bool>("IsOutBoardBracketSwitch");
            m_inBoardBracketName = RegisterNewProperty<string>("InBoardBracketName");
            m_inBoardBracketSwitch = RegisterNewProperty<bool>("IsInBoardBracketSwitch");
            m_distanceY = RegisterNewNullProperty<double>("DistanceY", null, "", true, "", EnumInputType.Double);
            // The start and end coordinates are nullable and registered without an input type,
            // unlike Depth and DistanceY.
            m_startX = RegisterNewNullProperty<double>("StartX");
            m_startY = RegisterNewNullProperty<double>("StartY");
            m_startZ = RegisterNewNullProperty<double>("StartZ");
            m_endX = RegisterNewNullProperty<double>("EndX");
            m_endY = RegisterNewNullProperty<double>("EndY");
            m_endZ = RegisterNewNullProperty<double>("EndZ");
            // The stiffener id list is a plain array, not a registered property, so it gets no
            // validation or change tracking and stays null until a caller assigns it.
            m_refTransStiffenerIdList = null;
            // Thickness uses the non-nullable registration, so it always holds a number, unlike
            // Depth and the coordinates.
            m_thickness = RegisterNewProperty<double>("Thickness");
        }

        #region Public Properties

        /// <summary>
        /// To update and access horizontal stringer ID.
        /// </summary>
        public DataAttribute<int> StringerID
        {
            get
            {
                return m_stringerID;
            }
            set
            {
                // Replacing the attribute object swaps out the registered instance created in the
                // constructor, so keep the same name and settings on any replacement.
                m_stringerID = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer name.
        /// </summary>
        public DataAttribute<string> HorizontalStringerName
        {
            get
            {
                return m_horizontalStringerName;
            }
            set
            {
                m_horizontalStringerName = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer Depth.
        /// </summary>
        public NDataAttribute<double> Depth
        {
            get
            {
                return m_depth;
            }
            set
            {
                m_depth = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer out board bracket name.
        /// </summary>
        public DataAttribute<string> OutBoardBracketName
        {
            get
            {
                return m_outBoardBracketName;
            }
            set
            {
                m_outBoardBracketName = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer out board bracket switch.
        /// </summary>
        public DataAttribute<bool> IsOutBoardBracketSwitch
        {
            get
            {
                return m_outBoardBracketSwitch;
            }
            set
            {
                m_outBoardBracketSwitch = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer in board bracket name.
        /// </summary>
        public DataAttribute<string> InBoardBracketName
        {
            get
            {
                return m_inBoardBracketName;
            }
            set
            {
                m_inBoardBracketName = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer in board bracket switch.
        /// </summary>
        public DataAttribute<bool> IsInBoardBracketSwitch
        {
            get
            {
                return m_inBoardBracketSwitch;
            }
            set
            {
                m_inBoardBracketSwitch = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer distance y value.
        /// </summary>
        public NDataAttribute<double> DistanceY
        {
            get
            {
                return m_distanceY;
            }
            set
            {
                m_distanceY = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer start X value.
        /// </summary>
        public NDataAttribute<double> StartX
        {
            get
            {
                return m_startX;
            }
            set
            {
                m_startX = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer start Y value.
        /// </summary>
        public NDataAttribute<double> StartY
        {
            get
            {
                return m_startY;
            }
            set
            {
                m_startY = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer start Z value.
        /// </summary>
        public NDataAttribute<double> StartZ
        {
            get
            {
                return m_startZ;
            }
            set
            {
                m_startZ = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer end X value.
        /// </summary>
        public NDataAttribute<double> EndX
        {
            get
            {
                return m_endX;
            }
            set
            {
                m_endX = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer end Y value.
        /// </summary>
        public NDataAttribute<double> EndY
        {
            get
            {
                return m_endY;
            }
            set
            {
                m_endY = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer end Z value.
        /// </summary>
        public NDataAttribute<double> EndZ
        {
            get
            {
                return m_endZ;
            }
            set
            {
                m_endZ = value;
            }
        }

        /// <summary>
        /// To update and access horizontal stringer thickness.
        /// </summary>
        public DataAttribute<double> Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// To update and access transverse stiffener id list.
        /// </summary>
        public int[] RefTransverseStiffenerIdList
        {
            // This may be null until set, so callers must check before counting or looping over
            // it.
            get
            {
                return m_refTransStiffenerIdList;
            }
            set
            {
                // The array is stored as given, so later changes made through the caller's
                // reference show up here.
                m_refTransStiffenerIdList = value;
            }
        }

        #endregion Public Properties
    }
}
