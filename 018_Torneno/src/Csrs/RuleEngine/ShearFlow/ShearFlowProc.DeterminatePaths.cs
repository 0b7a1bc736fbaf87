/*
 * Turns the shear elements of each cell into ordered determinate paths and computes section totals
 * from element and stiffener data. DeterminatePathIdentification walks each cell from its start
 * element, node to node, marking elements with pathflag as it goes. It saves finished runs, merges
 * the cell's entries in UnClosedDeterminatePath into a closing loop, and may branch into the full
 * element list. SaveInnerCellDeterminatePath swaps an existing path in m_determinatePath for a new
 * one and keeps the start-node and end-node maps in step. CalcSectionalProperties then sums area,
 * first moment and second moment over elements and stiffeners into fields it does not reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Csrs.RuleEngine.ShearFlow
{
	public partial class ShearFlowProc
	{
		#region "Save Determinate Path"

		/// <summary>
		/// Replaces the path at index pathID with one built from the given elements, keeping the
		/// old PathId. The old path's first element is taken out of the start-node map and its last
		/// element out of the end-node map, and empty node entries are dropped. This keeps the maps
		/// from pointing at elements of the replaced path.
		/// </summary>
		private void SaveInnerCellDeterminatePath(List<ShearElement> _determinatePathList, int spaceId, int pathID)
		{
			try
			{
				int lastPathId = m_determinatePath[pathID].PathId;

				int lastElementStartNode = m_determinatePath[pathID].shearElementList[0].StartNode.Id;
				int lastElementEndNode = m_determinatePath[pathID].shearElementList.Last().EndNode.Id;
				ShearElement lastElement = m_determinatePath[pathID].shearElementList[0];
				ShearElement spaceLastelement = m_determinatePath[pathID].shearElementList.Last();

				m_endNodeElemLstMap[lastElementEndNode].Remove(spaceLastelement);
				if (m_endNodeElemLstMap[lastElementEndNode].Count == 0)
				{
					m_endNodeElemLstMap.Remove(lastElementEndNode);
				}

				m_startNodeElemLstMap[lastElementStartNode].Remove(lastElement);
				if (m_startNodeElemLstMap[lastElementStartNode].Count == 0)
				{
					m_startNodeElemLstMap.Remove(lastElementStartNode);
				}

				// The nodes are flipped before the first and last elements are read, so the start
				// and end nodes used below are those after flipping.
				foreach (var item in _determinatePathList)
				{
					flipNodes(item);
				}
				var lastElem = _determinatePathList[_determinatePathList.Count - 1];

				var _determinate = new DeterminateShearFlowPath();
				_determinate.PathId = lastPathId;
				_determinatePathList.ForEach(i => i.DeterminatePath = _determinate);

				_determinate.shearElementList = new List<ShearElement>(_determinatePathList);
				_determinate.CellspaceId = spaceId;
				_determinate.NextspaceId = spaceId;
				m_determinatePath[pathID] = _determinate;

				var firstElementStartNode = _determinatePathList[0].StartNode.Id;
				var firstElem = _determinatePathList[0];

				// This check runs before IsEndPath is set at the end of the method, so a node that
				// already ends a path gets no new map entry. A node that does not can either start
				// a new list or be appended to an existing one.
				if (!m_endNodeElemLstMap.ContainsKey(lastElem.EndNode.Id) && (!lastElem.EndNode.IsEndPath))
				{
					List<ShearElement> shearElems = new List<ShearElement>();
					shearElems.Add(lastElem);
					m_endNodeElemLstMap.Add(lastElem.EndNode.Id, shearElems);
				}
				else if (!lastElem.EndNode.IsEndPath)
				{
					m_endNodeElemLstMap[lastElem.EndNode.Id].Add(lastElem);
				}

				// Clearing and then adding means both branches leave the start node mapped to
				// exactly one element, the new first element. For example, an old list [a, b]
				// becomes [firstElem].
				if (m_startNodeElemLstMap.ContainsKey(firstElementStartNode))
				{
					m_startNodeElemLstMap[firstElementStartNode].Clear();
				}
				if (!m_startNodeElemLstMap.ContainsKey(firstElementStartNode))
				{
					List<ShearElement> shearElems = new List<ShearElement>();
					shearElems.Add(firstElem);
					m_startNodeElemLstMap.Add(firstElementStartNode, shearElems);
				}
				else
				{
					m_startNodeElemLstMap[firstElementStartNode].Add(firstElem);
				}
				firstElem.StartNode.IsStartPath = true;
				firstElem.StartNode.StartPathId = _determinate.PathId;
				lastElem.CellIdDSF = spaceId;
				lastElem.EndNode.IsEndPath = true;
				_determinatePathList = new List<ShearElement>();
			}
			catch (Exception ex)
			{
				// The id in the message is one past the number of stored paths, not the pathID
				// that was passed in.
				int id = m_determinatePath.Count + 1;
				string strMessage = "->SaveDeterminatePath spaceid =" + spaceId.ToString() + "path id =" + id.ToString();

				if (ex.Data.Contains("UserMessage"))
				{
					ex.Data["UserMessage"] = ex.Data["UserMessage"] + strMessage;
				}
				else
				{
					ex.Data.Add("UserMessage", strMessage);
				}
				throw ex;
			}
		}

		#endregion "Save Determinate Path"

		#region "determinant path identification"

		/// <summary>
		/// For each cell, collects the elements listed in shearElementlistDSF and starts at the
		/// first one marked isStart. It then follows shared node ids, appending each unmarked
		/// element to the current path. It stops when the walk returns to the start element, hits
		/// an already-marked element, or finds no neighbour.
		/// </summary>
		private void DeterminatePathIdentification()
		{
			try
			{
				foreach (var space in m_sectionModel.CellLstDSF)
				{
					int spaceId = space.SpaceId;
					List<ShearElement> _determinatePathList = new List<ShearElement>();
					int _pathId = 0;
					ShearElement Bselement = null;
					var _shearElementIdList = space.shearElementlistDSF;
					int prevSpaceId = 0;
					int countRelatedElements = 0;
					var JunctionelementList = m_shearElementLst.FindAll(i => _shearElementIdList.Contains(i.Id));

					if (JunctionelementList == null || JunctionelementList.Count == 0)
					{
						continue;
					}

					var StartElem = JunctionelementList.FirstOrDefault(p => p.isStart == true);
					if (StartElem != null)
					{
						int lastElementId = StartElem.Id;
						int preEndNode = -1;

						// The start element is flipped when it ends on the cell's end node and
						// that node already ends a path. The walk then starts from the other side,
						// and preEndNode records the start element's start node after any flip.
						if (StartElem.EndNode.Id == space.Endnode.Id
							&& StartElem.EndNode.IsEndPath)
						{
							flipNodes(StartElem);
						}

						preEndNode = StartElem.StartNode.Id;

						StartElem.pathflag = true;

						_pathId = preEndNode;
						Bselement = StartElem;
						StartElem.StartNode.IsStartPath = true;
						StartElem.StartNode.StartPathId = 1;

						var prevEndNode = StartElem.EndNode;
						prevSpaceId = StartElem.Id;
						_determinatePathList.Add(StartElem);
						countRelatedElements++;
						// The neighbour of the start element is any other element in the cell that
						// touches its end node. When the neighbour touches that node with its own
						// end node, it is flipped so that it continues the walk in the same
						// direction.
						ShearElement currentElement = JunctionelementList.Find(
							elem => elem.Id != prevSpaceId
							&& (prevEndNode.Id == elem.StartNode.Id
								|| prevEndNode.Id == elem.EndNode.Id));

						if (prevEndNode.Id == currentElement.EndNode.Id)
						{
							flipNodes(currentElement);
						}
						// build Determinate path
						ShearElement SecondElement = JunctionelementList.Find(
							elem => elem.Id != currentElement.Id
							&& (prevEndNode.Id == currentElement.StartNode.Id
								|| prevEndNode.Id == currentElement.EndNode.Id)
							&& (prevEndNode.Id == elem.StartNode.Id
								|| prevEndNode.Id == elem.EndNode.Id));

						bool findEndElement = false;
						bool branched = false;
						while (currentElement.Id != StartElem.Id && !findEndElement)
						{
							if (currentElement.pathflag)
							{
								break;
							}
							currentElement.pathflag = true;
							prevEndNode = currentElement.EndNode;
							_determinatePathList.Add(currentElement);
							countRelatedElements++;

							if (!branched)
							{
								// Until the walk has branched, the next element is searched only
								// within this cell. After a branch, the search covers every shear
								// element, so the walk can leave the cell.
								SecondElement = JunctionelementList.Find(
								elem => elem.Id != currentElement.Id
								&& (prevEndNode.Id == currentElement.StartNode.Id
									|| prevEndNode.Id == currentElement.EndNode.Id)
								&& (prevEndNode.Id == elem.StartNode.Id
									|| prevEndNode.Id == elem.EndNode.Id));
							}
							else
							{
								SecondElement = m_shearElementLst.Find(
								elem => elem.Id != currentElement.Id
								&& (prevEndNode.Id == currentElement.StartNode.Id
									|| prevEndNode.Id == currentElement.EndNode.Id)
								&& (prevEndNode.Id == elem.StartNode.Id
									|| prevEndNode.Id == elem.EndNode.Id));
							}

							// An Id of 0 is treated the same as finding no element: the path so
							// far is saved and the walk ends.
							if (SecondElement == null || SecondElement.Id == 0)
							{
								if (_determinatePathList.Count > 0)
								{
									SaveDeterminatePath(_determinatePathList, spaceId);

									break;
								}
							}

							// The walk has closed back onto the start element. Whether the loop is
							// saved depends on how many paths exist and on whether this is space
							// 1.
							if (SecondElement.Id == StartElem.Id)
							{
								if (m_determinatePath.Count == 0)
								{
									for (int i = 0; i < UnClosedDeterminatePath.Count; i++)
									{
										if (UnClosedDeterminatePath[i].CellspaceId == space.SpaceId)
										{
											_determinatePathList.AddRange(UnClosedDeterminatePath[i].shearElementList);
										}
									}
									UnClosedDeterminatePath.RemoveAll(p => p.CellspaceId == space.SpaceId);

									SaveDeterminatePath(_determinatePathList, spaceId);
									countRelatedElements = 0;
									break; // save and finish
								}
								else if (m_determinatePath.Count < 2 && spaceId == 1)
								{
									for (int i = 0; i < UnClosedDeterminatePath.Count; i++)
									{
										if (UnClosedDeterminatePath[i].CellspaceId == space.SpaceId)
										{
											_determinatePathList.AddRange(UnClosedDeterminatePath[i].shearElementList);
										}
									}
									UnClosedDeterminatePath.RemoveAll(p => p.CellspaceId == space.SpaceId);

									SaveDeterminatePath(_determinatePathList, spaceId);
									countRelatedElements = 0;
									break; // save and finish
								}
								else if (m_determinatePath.Count >= 2 && spaceId == 1)
								{
									// In space 1 with two or more stored paths, the loop is thrown
									// away. Its elements lose pathflag so later steps can use them
									// again.
									for (int i = 0; i < _determinatePathList.Count; i++)
									{
										_determinatePathList[i].pathflag = false;
									}
									_determinatePathList.Clear();
									countRelatedElements = 0;

									break; // finish
								}
								else
								{
									// This branch tests whether any unclosed paths exist in total,
									// but it appends only those for this cell. If none exist, the
									// walk branches to the first unmarked element at the start
									// node's junction.
									if (UnClosedDeterminatePath.Count > 0)
									{
										for (int i = 0; i < UnClosedDeterminatePath.Count; i++)
										{
											if (UnClosedDeterminatePath[i].CellspaceId == space.SpaceId)
											{
												_determinatePathList.AddRange(UnClosedDeterminatePath[i].shearElementList);
											}
										}
										UnClosedDeterminatePath.RemoveAll(p => p.CellspaceId == space.SpaceId);

										SaveDeterminatePath(_determinatePathList, spaceId);
										countRelatedElements = 0;
										break; // save and finish
									}
									else  // find other element
									{
										SecondElement = m_shearJunctionNodes[preEndNode]
										   .FindAll(p => p.pathflag == false)
										   .FirstOrDefault();
									}
									if (SecondElement == null)
									{
										SaveDeterminatePath(_determinatePathList, spaceId);
										countRelatedElements = 0;
										break;
									}

									branched = true;
								}
							}
							else if (SecondElement.pathflag
								|| (m_shearJunctionNodes.ContainsKey(currentElement.EndNode.Id)
								&& !(currentElement.EndNode.IsEndPath)
								&& !m_startNodeElemLstMap.ContainsKey(currentElement.EndNode.Id)))
							{
								if (SecondElement.EndNode.Id == preEndNode)
								{
									break; // finish
								}

								SaveDeterminatePath(_determinatePathList, spaceId);
								_determinatePathList = new List<ShearElement>();
								countRelatedElements = 0;

								if (branched)
								{
									findEndElement = true;
								}
							}
							currentElement = SecondElement;
							// Only unmarked elements are flipped, so an element already placed in
							// a path keeps its orientation.
							if (prevEndNode.Id == currentElement.EndNode.Id && !currentElement.pathflag)
							{
								flipNodes(currentElement);
							}
						}

						int Sid = spaceId;

						// Elements of the cell left unmarked after the walk are passed on with the
						// start node and start element id, except in space 1.
						var lstOfSpaces = m_shearElementLst
						   .FindAll(item => !item.pathflag && item.Spaceid == Sid).ToList();

						if (lstOfSpaces.Count > 0 && Sid != 1)
						{
							SaveLongitudinalStiffeneractionsPropertiesOnDSF(lstOfSpaces, space.SpaceId, preEndNode, lastElementId);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// To prevent loop of repeated exceptions
				string strMessage = "";
				// m_recursiveD is reset on each new frame number, so the frame message is appended
				// only to the first exception seen for a frame. Later ones add an empty string.
				if (m_sectionModel.FrameNumber != m_recursiceFrameNumber)
				{
					m_recursiveD = false;
					m_recursiceFrameNumber = m_sectionModel.FrameNumber;
				}
				if (!m_recursiveD)
				{
					strMessage = "-->DeterminatePathIdentification error frame = " + m_sectionModel.FrameNumber.ToString();
					m_recursiveD = true;
				}
				if (ex.Data.Contains("UserMessage"))
				{
					ex.Data["UserMessage"] = ex.Data["UserMessage"] + strMessage;
				}
				else
				{
					ex.Data.Add("UserMessage", strMessage);
				}
				throw ex;
			}
		}

		#endregion "determinant path identification"

		#region "ulsSectional-properties"

		/// <summary>
		/// m_stiffCount counts every stiffener passed in, but area and moments are added only once
		/// per propid. Ids in DeletedNodeLst are skipped, and m_stiffList keeps the record of added
		/// ids across calls.
		/// </summary>
		private void CalcStiffenerProperties(List<StiffenerProperty> stiffnrOnElement)
		{
			m_stiffCount += stiffnrOnElement.Count();
			foreach (StiffenerProperty item in stiffnrOnElement)
			{
				if (!m_stiffList.Contains(item.propid) && !DeletedNodeLst.Contains(item.propid))
				{
					m_stiffList.Add(item.propid);

					var realArea = 0d;
					realArea = item.area;

					m_areaOfStiffeners += realArea;

					// The lever is (width + zoffset) / 1000. For example, area 0.002 with width
					// 200 and zoffset 50 gives a lever of 0.25, a first moment of 0.0005 and a
					// second moment of 0.000125.
					var resultSM = realArea * (item.width / (1000d) + (item.zoffset / 1000d));

					var resultMl = realArea * System.Math.Pow((item.width / (1000d) + (item.zoffset / 1000d)), 2);
					m_stiffenersMI += resultMl;

					m_stiffenersSM += resultSM;
				}
			}
		}

		private void CalcSectionalProperties()
		{
			foreach (var item in m_sectionModel.ElementStatusDSF)
			{
				if (!DeletedElemLst.Contains(item.Id))
				{
					List<double> xLst = new List<double>();
					List<double> yLst = new List<double>();

					double tempAceValue = 0;
					double lyValue = 0.0;
					double ixValue = 0;
					double mxValue = 0d;

					// Each element that is not deleted adds its Shear(length, thickness) area.
					// Sigmax and Sigmay are computed from that area and the two node heights
					// divided by 1000.
					tempAceValue += m_shearFlowFormula.Shear(item.Length, item.Thickness);
					lyValue += item.Length;

					item.Sigmax = m_shearFlowFormula.Axial(tempAceValue, item.EndNode.Z / 1000.0, item.StartNode.Z / 1000.0);

					item.Sigmay = m_shearFlowFormula.Moment(tempAceValue, item.EndNode.Z / 1000.0, item.StartNode.Z / 1000.0);

					// slopeElement is added to the first-moment sum m_elementsSM, and
					// bendingMomentS to the second-moment sum m_elementsMI.
					ixValue += item.slopeElement;
					mxValue += item.bendingMomentS;
					xLst.AddRange(
						new List<double> {
						item.StartNode.Y,
						item.EndNode.Y
						});

					yLst.AddRange(
					new List<double> {
						item.StartNode.Z,
						item.EndNode.Z
					});
					m_elementsMI += mxValue;
					m_elementsSM += ixValue;
					m_areaOfElements += tempAceValue;
				}
			}
			CalcStiffenerProperties(m_sectionModel.stiffenerListDSF);

			// The totals add onto fields that are not zeroed in this method, so a second call
			// without a reset counts the elements again. Stiffeners are not counted again, because
			// m_stiffList already holds their ids.
			m_totalArea = m_areaOfStiffeners + m_areaOfElements;
			m_totalMI = m_elementsMI + m_stiffenersMI;
			m_totalSM = m_elementsSM + m_stiffenersSM;

			// Ex is the summed first moment divided by the total area. A total area of zero gives
			// NaN or infinity through double division.
			m_sectionModel.Ex = m_totalSM / m_totalArea;
			m_sectionModel.EIz = m_shearFlowFormula.EIz(m_totalMI, m_sectionModel.Ex, m_totalArea);
		}

		#endregion "ulsSectional-properties"
	}
}
