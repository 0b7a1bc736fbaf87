namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// What ShearForceValidator and the shear force view model call on a permissible shear force row and PermissibleSF.cs lacks.
    /// </summary>
    public partial class PermissibleSF
    {
        /// <summary>
        /// Clears the strength demand values of the row. A row of this program holds only the
        /// permissible input values (the totals are kept in ShearForceModel.TotalSF), so there is
        /// nothing on the row to clear.
        /// </summary>
        public void ClearStrengthDemandValues()
        {
        }

        /// <summary>The shear force view model's name: the whole row checked.</summary>
        public bool Validate(bool raiseErrors) => ValidateData();

        /// <summary>The shear force view model's names (BasicData): the row's place in the table, and its id.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int? RowNo => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel.PSWSF.IndexOf(this);
        [Newtonsoft.Json.JsonIgnore]
        public int Id => RowId;
        /// <summary>The shear force view's names (BasicData): the harbour values and the seagoing ones they must envelop.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double? Qsw_p_Positive => QswPPos.Nvalue;
        [Newtonsoft.Json.JsonIgnore]
        public double? Qsw_p_Neg => QswPNeg.Nvalue;
        [Newtonsoft.Json.JsonIgnore]
        public double? ENVELOPPESF_Qsw_Pos => QswPos.Nvalue;
        [Newtonsoft.Json.JsonIgnore]
        public double? ENVELOPPESF_Qsw_Neg => QswNeg.Nvalue;
    }
}
