/*
 * Three string keys for adding a new modeling compartment, each value matching its name.
 */
namespace Csrs.BasicDataModule
{
    public class ModelingAddNewConstants
    {
        public const string SectionID = "SectionID",CompartmentValue = "CompartmentValue",ModelingCompartmentNew="ModelingCompartmentNew";
    }
}
