using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// What GmLoadModel and LoadControlKr read of their pattern and LoadPattern.cs lacks: whether the pattern is used in the FE analysis
    /// (an LM of -1 is then an error).
    /// </summary>
    public partial class LoadPattern
    {
        private DataAttribute<bool> m_IsFEM = new DataAttribute<bool>(false);

        public DataAttribute<bool> IsFEM
        {
            get { return m_IsFEM; }
            set { m_IsFEM = value; }
        }
    }
}
