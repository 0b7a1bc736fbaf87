/*
 * Contract exposing basic data, loads and modelling inputs as settable properties.
 */
namespace Csrs.RuleEngine
{
    public interface IRuleManager
    {
        BasicData BasicDataInfo { get; set; }
        Loads LoadsInfo { get; set; }
        Modelling ModellingInfo { get; set; }
    }
}
