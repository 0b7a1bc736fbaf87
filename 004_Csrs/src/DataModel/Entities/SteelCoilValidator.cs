namespace Csrs.DataModel.Entities
{   
    using Csrs.Common.Base;
    using Csrs.Common.Validation;

    /// <summary>   Steel Coil Model Validator. </summary>
    ///
    /// <seealso cref="Csrs.Common.Validation.IValidator"/>
    public class SteelCoilValidator : IValidator
    {
        /// <summary>   The master steelcoil container. </summary>
        private SteelCoilModel m_steelcoilModel;

        /// <summary>   Message format. </summary>
        private string m_msgformat;        

        /// <summary>
        /// Initializes a new instance of the <see cref="SteelCoilValidator"/> class.
        /// </summary>
        ///
        /// <param name="_steelcoilModel">    The steelcoiling model. </param>
        public SteelCoilValidator(SteelCoilModel _steelcoilModel)
        {
            this.m_steelcoilModel = _steelcoilModel;            
        }
                
        /// <summary>   Gets message format. </summary>
        ///
        /// <value> The message format. </value>
        public string MsgFormat
        {
            get
            {
                return m_msgformat;
            }
        }

        /// <summary>   Validates the given value. </summary>
        ///
        /// <param name="_value">   The value to validate the user input. </param>
        ///
        /// <returns>   The error message id. </returns>
        public string Validate(object _value)
        {
            object[] values = _value as object[];
            string propertyname = values[0] as string;
            BaseItem mybaseitem = values[1] as BaseItem;
            // The item is recognised by the text of its ToString output rather than by its type,
            // so an item whose ToString returns other text skips the check.
            if (mybaseitem.ToString().Contains("SteelCoilModel"))
            {
                var model = mybaseitem as SteelCoilModel;
                // The depth is converted from its length form to a double before comparing;
                // exactly 10 passes and only values above ten fail.
                if (model.DirtDepth.Nvalue > 10)
                {
                    // The bare code is returned here, with no value placed before it as the
                    // draught messages do.
                    return Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("G00029");                    
                }
            }

            return "N0000";
        }
    }
}
