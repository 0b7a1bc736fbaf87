/*
 * Bundles one BholdLocation, one BcLoadingManual and one MPFLAG value; each field starts at its
 * enum's zero value.
 */
using Csrs.Common;

namespace Csrs.DataModelEntities.Model
{
    public class BCOptionalFilter
    {
        public ModelEnum.BholdLocation bHoldLocation;
        public ModelEnum.BcLoadingManual loadingManual;
        public ModelEnum.MPFLAG Mp;
    }
}
