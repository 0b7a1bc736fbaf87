// Namespaces the files import that no part of the program declares (their types live in the
// namespaces declared elsewhere); declared empty so the using directives compile.
namespace Csrs.DataModelInterface { }
namespace Csrs.Common.StructuralObjects.StiffenerProfiles { }
namespace Csrs.Common.CommonEntities.ExportImport { }
