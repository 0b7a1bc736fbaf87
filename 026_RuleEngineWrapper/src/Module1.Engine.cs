using TORNENO.RuleEngine;
using TORNENO.RuleEngine.LDCS;

/// <summary>
/// The native entry points the wrapper classes call through &lt;Module&gt;: operator new/delete and
/// the in-place construction, assignment and copy of the LDCS objects, reached in the rule engine
/// stand-in (stubs/RuleEngine).
/// </summary>
internal static unsafe partial class Module1
{
    internal static void* @new(ulong size) => NativeRuntime.New(size);

    internal static void delete(void* p, ulong size) => NativeRuntime.Delete(p);

    internal static LDCSCommand* ConstructLDCSCommand(LDCSCommand* p) => NativeRuntime.Construct(p);
    internal static GUILoadPattern* ConstructGUILoadPattern(GUILoadPattern* p) => NativeRuntime.Construct(p);
    internal static LDCSShipProject* ConstructLDCSShipProject(LDCSShipProject* p) => NativeRuntime.Construct(p);
    internal static LDCSTankDef* ConstructLDCSTankDef(LDCSTankDef* p) => NativeRuntime.Construct(p);
    internal static LoadCaseData* ConstructLoadCaseData(LoadCaseData* p) => NativeRuntime.Construct(p);
    internal static ModelPatterns* ConstructModelPatterns(ModelPatterns* p) => NativeRuntime.Construct(p);

    internal static LDCSCommand* AssignLDCSCommand(LDCSCommand* t, LDCSCommand* s) => NativeRuntime.Assign(t, s);
    internal static GUILoadPattern* AssignGUILoadPattern(GUILoadPattern* t, GUILoadPattern* s) => NativeRuntime.Assign(t, s);
    internal static LDCSShipProject* AssignLDCSShipProject(LDCSShipProject* t, LDCSShipProject* s) => NativeRuntime.Assign(t, s);
    internal static LDCSTankDef* AssignLDCSTankDef(LDCSTankDef* t, LDCSTankDef* s) => NativeRuntime.Assign(t, s);
    internal static LoadCaseData* AssignLoadCaseData(LoadCaseData* t, LoadCaseData* s) => NativeRuntime.Assign(t, s);
    internal static ModelPatterns* AssignModelPatterns(ModelPatterns* t, ModelPatterns* s) => NativeRuntime.Assign(t, s);
    internal static DACLDCSHelper* AssignDACLDCSHelper(DACLDCSHelper* t, DACLDCSHelper* s) => NativeRuntime.Assign(t, s);
    internal static void CopyTankInfo(TankInfo* t, TankInfo* s) => NativeRuntime.Assign(t, s);

    /// <summary>The mesh quality check message for a check result code: message id "RMQ" + code.</summary>
    internal static string BuildRmqErrorMessage(int code)
    {
        string id = "RMQ" + code.ToString("D4");
        string text = Csrs.Resources.ExceptionMessages.ResourceManager.GetString(id);
        return string.IsNullOrEmpty(text) ? id : text;
    }
}
