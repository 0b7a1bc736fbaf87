/*
 * Holds one load case as public fields only, with no logic: its ID and name, the pattern it
 * belongs to, a group of swbm values and a group of swsf values, a string-keyed map of float
 * values, user and system definition flags, and an analysis type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSLoadCase
    {
        public int loadCaseID;
        /// <summary>
        /// Starts at -1 rather than 0 until a pattern ID is assigned.
        /// </summary>
        public int patternID = -1;
        public string patternName;
        public string loadCaseName;

        public string edwHarbor;
        public float swbmCbmlc;
        public float swbmCbmlcModValue;
        public string swbmAdj;
        public Boolean swbmEditable;
        public string swbmType;

        public float swsfCsflc;
        public string swsfAdj;
        public ModelEnum.SWOption swsfOption;
        public string swsfLocation;

        /// <summary>
        /// Created empty with each instance, so entries can be added without a null check.
        /// </summary>
        public Dictionary<string, float> lcfValueMap = new Dictionary<string, float>();
        public bool isUserDefined;
        public bool isSysDefined;

        public ModelEnum.AnalysisType analysisType;

    }
}
