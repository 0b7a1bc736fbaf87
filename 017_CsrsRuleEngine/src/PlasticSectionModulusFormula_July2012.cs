namespace Csrs.RuleEngine
{
    /// <summary>
    /// The July 2012 plastic section modulus formulas, which PlasticSectionModulusFormula_April2013
    /// extends; the April 2013 edition gives the effective net plastic modulus itself.
    /// </summary>
    public class PlasticSectionModulusFormula_July2012
    {
    }
}
