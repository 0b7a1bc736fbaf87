/*
 * A BaseItem holding a model id and two flags. Each property reads and writes its own field, with
 * no checks and no change notification.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
	public class ElementAttributesDataModel : BaseItem
	{
		private int m_modelId;
		private bool m_isCorrosionCalc;
		private bool m_isFromStiffenerLibrary;

		public ElementAttributesDataModel()
		{

		}

		public Int32 ModelId
		{
			get { return m_modelId; }
			set { m_modelId = value; }
		}

		public bool IsCorrosionCalc
		{
			get { return m_isCorrosionCalc; }
			set { m_isCorrosionCalc = value; }
		}

		public bool IsFromStiffenerLibrary
		{
			get { return m_isFromStiffenerLibrary; }
			set { m_isFromStiffenerLibrary = value; }
		}
	}
}
