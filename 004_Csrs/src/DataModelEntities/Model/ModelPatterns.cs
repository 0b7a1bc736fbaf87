/*
 * Groups three lookup maps: load pattern data keyed by name, load cases keyed by integer, and tank
 * patterns nested by a string key, then an integer key.
 */
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
	public class ModelPatterns
	{
		public Dictionary<string, GeneralPatternData> loadPatternMap = new Dictionary<string, GeneralPatternData>();

		public Dictionary<int, LDCSLoadCase> loadCaseMap = new Dictionary<int, LDCSLoadCase>();

		public Dictionary<string, Dictionary<int, TankPattern>> tankPatternMap = new Dictionary<string, Dictionary<int, TankPattern>>();
	}
}
