/*
 * One flat row that pairs a pattern (id, group, name) with one parameter (id, group, subgroup,
 * name, value); DACDataInput keeps these rows in a list.
 */
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModelEntities.Model
{
    public class MasterFilteredPattern
    {
        
        public int pattern_id;
        public int parm_id;
        public string parm_grp_name;
        public string parm_sub_grp_name;
        public string parm_name;
        public string parm_value;
        public string pattern_grp_name;
        public string pattern_name;
    }
}
