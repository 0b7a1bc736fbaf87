/*
 * Declares twenty-two internal sealed holder classes, each with one static readonly field named
 * Instance whose type is the class itself. The classes share no state, call nothing and need no
 * order of use; each field is read on its own.
 */
namespace Singletons
{
internal sealed class InstanceHolder01
{
    /// <summary>
    /// Nothing in this class assigns the field, and a static readonly field can be set only by its
    /// own class's initializer or static constructor, so reads give null.
    /// </summary>
    internal static readonly InstanceHolder01 Instance;
}
internal sealed class InstanceHolder02
{
    /// <summary>
    /// Because the class is sealed, no type can derive from it, so protected internal reaches the
    /// same code as internal does: this assembly.
    /// </summary>
    protected internal static readonly InstanceHolder02 Instance;
}
internal sealed class InstanceHolder03
{
    protected internal static readonly InstanceHolder03 Instance;
}
internal sealed class InstanceHolder04
{
    internal static readonly InstanceHolder04 Instance;
}
internal sealed class InstanceHolder05
{
    protected internal static readonly InstanceHolder05 Instance;
}
internal sealed class InstanceHolder06
{
    internal static readonly InstanceHolder06 Instance;
}
internal sealed class InstanceHolder07
{
    protected internal static readonly InstanceHolder07 Instance;
}
internal sealed class InstanceHolder08
{
    internal static readonly InstanceHolder08 Instance;
}
internal sealed class InstanceHolder09
{
    internal static readonly InstanceHolder09 Instance;
}
internal sealed class InstanceHolder10
{
    internal static readonly InstanceHolder10 Instance;
}
internal sealed class InstanceHolder11
{
    protected internal static readonly InstanceHolder11 Instance;
}
internal sealed class InstanceHolder12
{
    protected internal static readonly InstanceHolder12 Instance;
}
internal sealed class InstanceHolder13
{
    protected internal static readonly InstanceHolder13 Instance;
}
internal sealed class InstanceHolder14
{
    internal static readonly InstanceHolder14 Instance;
}
internal sealed class InstanceHolder15
{
    protected internal static readonly InstanceHolder15 Instance;
}
internal sealed class InstanceHolder16
{
    internal static readonly InstanceHolder16 Instance;
}
internal sealed class InstanceHolder17
{
    internal static readonly InstanceHolder17 Instance;
}
internal sealed class InstanceHolder18
{
    protected internal static readonly InstanceHolder18 Instance;
}
internal sealed class InstanceHolder19
{
    protected internal static readonly InstanceHolder19 Instance;
}
internal sealed class InstanceHolder20
{
    internal static readonly InstanceHolder20 Instance;
}
internal sealed class InstanceHolder21
{
    internal static readonly InstanceHolder21 Instance;
}
internal sealed class InstanceHolder22
{
    /// <summary>
    /// The implicit public constructor lets code in the assembly create more instances with new, so
    /// the field alone does not keep the type to one instance.
    /// </summary>
    internal static readonly InstanceHolder22 Instance;
}
}
