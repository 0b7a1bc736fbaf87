// The code was written against Unity 2 / CommonServiceLocator 1.x namespaces; the served
// packages (Unity 5.11.10, CommonServiceLocator 2.0.5) moved the types. The old namespaces stay
// declared (empty) and the new ones are imported for every file.
global using Unity;
global using Unity.Lifetime;
global using Unity.Injection;
global using CommonServiceLocator;

namespace Microsoft.Practices.Unity { }
namespace Microsoft.Practices.ServiceLocation { }
