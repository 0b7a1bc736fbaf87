/*
 * Converts group names between a combined text form and an id-and-name pair. The combined form is
 * a four-digit zero-padded id, a hyphen, then the name. The GetGroupNameForPatran overloads build
 * that string from a SearchGroup, a raw id and name, or a GroupNodeModel. GetGroupNameForGUI
 * splits such a string back into its id and name.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common
{
    public class GroupNameHelper
    {
        public static string GetGroupNameForPatran(SearchGroup group)
        {
            return GetGroupNameForPatran(group.Id, group.Name);
        }

        public static string GetGroupNameForPatran(int groupId, string groupName)
        {
            return GetFixedLengthID(groupId) + "-" + groupName;
        }

        /// <summary>
        /// Child nodes return their bare name; only top-level nodes get the prefix built from
        /// group.Group.Id.
        /// </summary>
        public static string GetGroupNameForPatran(GroupNodeModel group)
        {
            return group.IsChild ? group.GroupName
                                 : GetFixedLengthID(group.Group.Id) + "-" + group.GroupName;
        }

        public static string GetFixedLengthID(int groupId)
        {
            // max number length of group id is 4 ie 9999
            int maxLength = 4;
            string groupIdStr = groupId.ToString();
            // Ids of five or more characters throw, so 10000 and above are rejected.
            if (groupIdStr.Length > maxLength)
            {
                throw new InvalidOperationException("Group ID is reached limit of 10000");
            }

            // Pads zeros on the left up to four characters: 42 needs two, giving "0042".
            int insertZero = maxLength - groupIdStr.Length;
            StringBuilder fixedLength = new StringBuilder();
            for (; insertZero > 0; insertZero--)
            {
                fixedLength.Append("0");
            }

            return fixedLength.Append(groupIdStr).ToString();
        }

        public static Tuple<int, string> GetGroupNameForGUI(string groupInPatran)
        {
            string groupName = string.Empty;
            int groupId = -1;

            // The pattern matches digits, a hyphen, then at least one character of any kind,
            // newlines included; the first hyphen splits the text, so "0042-A-B" gives 42 and
            // "A-B".
            string pattern = @"^(\d+)-([\s\S]+)$";
            Match groupIdMatch = Regex.Match(groupInPatran, pattern);

            // Without a match the whole input becomes the name and the id stays -1: "Default"
            // gives (-1, "Default").
            if (groupIdMatch.Success)
            {
                // Parsing drops the padding zeros, so "0042" becomes 42.
                groupId = int.Parse(groupIdMatch.Groups[1].Value);
                groupName = groupIdMatch.Groups[2].Value;
            }
            else
                groupName = groupInPatran;

            return new Tuple<int, string>(groupId, groupName);
        }
    }
}
