/*
 * Holds rule engine error codes made of the letter R and four digits, numbered R0001 to R0009 in
 * declaration order, under names such as RuleLength and BlockCoefficient.
 */
using System.Windows;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents common rule engine errors contansts class
    /// </summary>
    public class RuleEngineErrors
    {
        public const string RuleLength = "R0001";
        public const string MouldedBD = "R0002";
        public const string RuleLengthMouldedBreadth = "R0003";
        public const string BlockCoefficient = "R0004";
        public const string DoubleBottom = "R0005";
        public const string DoubleSideWidth = "R0006";
        public const string TxFrameRule = "R0007";
        public const string TxOffsetSpacing = "R0008";
        public const string FBLength = "R0009";
    }
}
