// Namespaces the wrapper's files import that hold no types the wrapper uses (native engine
// namespaces and libraries of the original build); declared so the imports compile.
namespace TORNENO.RuleEngine.Exception { }
namespace TORNENO.RuleEngine.Path { }
namespace TORNENO.RuleEngine.PanelAutomation { }
namespace TORNENO.RuleEngine.MQC { }
namespace TORNENO.RuleEngine.DataModel { }
namespace TORNENO.RuleEngine.Stage1.WebUI.Geometry { }
namespace TORNENO.RuleEngine.Stage2.DataModel { }
namespace TORNENO.RuleEngine.Stage2.Analysis.Buckling { }
namespace TORNENO.RuleEngine.Stage2.Checking { }
namespace TORNENO.RuleEngineWrapper.Extensions { }
namespace TORNENO.RuleEngineWrapper.DataModel { }
namespace Csrs.RuleEngineStage2Module { }
namespace CSRS.Util { }
namespace CSRS.Common.Logger { }
