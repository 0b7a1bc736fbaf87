// Unity 5 keeps ParameterOverride/ResolverOverride in Unity.Resolution (Unity 2 had them in Microsoft.Practices.Unity).
global using Unity.Resolution;
