/*
 * Pairs a module name with a view name as a settable IModuleViewMapper.
 */
namespace Csrs.Common.Mappers
{
    using Csrs.Common.Interfaces;  
    public class ModuleViewMapper : IModuleViewMapper
    {
        public ModuleViewMapper()
        {             
        }
        public string ModuleName { get; set; }
        public string ViewName { get; set; }               
    }
}
