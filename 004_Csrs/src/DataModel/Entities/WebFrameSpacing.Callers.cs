using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// WebFrameSpacing as the built parts use it (a web frame spacing range). (WebFrameSpacing.cs belongs to another version of the program: it rests on
    /// Root.FrameTableData, Root.WebFrameTableData, WebFrameSpacing.UpdateValidator known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class WebFrameSpacing : Frame
    {
    }
}
