// Stand-in for the native rule engine: the global entry points the wrapper reaches through its
// <Module> (operator new/delete, the in-place construction, assignment and copy of the LDCS
// objects, the release of the tank volume object, the mesh check message id). Objects live in
// unmanaged memory (NativeRuntime).
using TORNENO.RuleEngine;
using TORNENO.RuleEngine.LDCS;

public static unsafe class Module1
{
    public static void* @new(ulong size) => NativeRuntime.New(size);

    public static void delete(void* p, ulong size) => NativeRuntime.Delete(p);

    public static LDCSCommand* ConstructLDCSCommand(LDCSCommand* p) => NativeRuntime.Construct(p);
    public static GUILoadPattern* ConstructGUILoadPattern(GUILoadPattern* p) => NativeRuntime.Construct(p);
    public static LDCSShipProject* ConstructLDCSShipProject(LDCSShipProject* p) => NativeRuntime.Construct(p);
    public static LDCSTankDef* ConstructLDCSTankDef(LDCSTankDef* p) => NativeRuntime.Construct(p);
    public static LoadCaseData* ConstructLoadCaseData(LoadCaseData* p) => NativeRuntime.Construct(p);
    public static ModelPatterns* ConstructModelPatterns(ModelPatterns* p) => NativeRuntime.Construct(p);

    public static LDCSCommand* AssignLDCSCommand(LDCSCommand* t, LDCSCommand* s) => NativeRuntime.Assign(t, s);
    public static GUILoadPattern* AssignGUILoadPattern(GUILoadPattern* t, GUILoadPattern* s) => NativeRuntime.Assign(t, s);
    public static LDCSShipProject* AssignLDCSShipProject(LDCSShipProject* t, LDCSShipProject* s) => NativeRuntime.Assign(t, s);
    public static LDCSTankDef* AssignLDCSTankDef(LDCSTankDef* t, LDCSTankDef* s) => NativeRuntime.Assign(t, s);
    public static LoadCaseData* AssignLoadCaseData(LoadCaseData* t, LoadCaseData* s) => NativeRuntime.Assign(t, s);
    public static ModelPatterns* AssignModelPatterns(ModelPatterns* t, ModelPatterns* s) => NativeRuntime.Assign(t, s);
    public static DACLDCSHelper* AssignDACLDCSHelper(DACLDCSHelper* t, DACLDCSHelper* s) => NativeRuntime.Assign(t, s);
    public static void CopyTankInfo(TankInfo* t, TankInfo* s) => NativeRuntime.Assign(t, s);

    /// <summary>Destroys the tank volume command's contents (its compartments).</summary>
    public static void cavl(void* p) => *(TORNENO.RuleEngine.RuleEngineCommand.TankVolObj*)p = default;

    /// <summary>The mesh quality check message id for a check result code: "RMQ" followed by the code.</summary>
    public static string BuildRmqErrorMessage(int err) => "RMQ" + err;
}
