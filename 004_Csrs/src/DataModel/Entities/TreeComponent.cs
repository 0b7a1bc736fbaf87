using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Node of the intermediate-results tree of the rule reports: a label, the rule reference, a
    /// unit and the child nodes.
    /// </summary>
    [Serializable]
    public class TreeComponent
    {
        public TreeComponent(string name, string reference, string unit)
        {
            Name = name;
            Reference = reference;
            Unit = unit;
            Children = new List<TreeComponent>();
        }

        public string Name { get; set; }

        public string Reference { get; set; }

        public string Unit { get; set; }

        public List<TreeComponent> Children { get; private set; }

        public void AddTreeNode(TreeComponent node)
        {
            Children.Add(node);
        }
    }
}
