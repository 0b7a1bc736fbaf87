/*
 * Splits the section's long strakes into corrosion sub-strakes and tags each piece with a
 * corrosion region. It first resets every strake's sub-strake list and removes sub-strake models
 * left from an earlier split. It then cuts strakes that span more than two compartment points into
 * one piece per consecutive pair. Horizontal bands at fixed heights (deck plus margin, deck minus
 * 3000, an inner-bottom level, and the Tsc and Tbal levels) are projected to screen rectangles,
 * and the viewport's crossing and enclosed queries decide which strakes fall in which band. Each
 * strake's pieces then become StrakeModel children under the matching parent model, and selection
 * is handed back to the Space layer.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point = System.Drawing.Point;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
  internal partial class SectionGeometry : ISerializable
  {
    /// <summary>
    /// SetStrakeListToSplit
    /// </summary>
    /// <param name="_maxYSS">_maxYSS</param>
    /// <param name="_minZDk">_minZDk</param>
    /// <param name="_maxZDK">_maxZDK</param>
    /// <param name="_tsc">_tsc</param>
    /// <param name="_tbal">_tbal</param>
    /// <param name="_isdblbotm">_isdblbotm</param>
    /// <param name="_hightofinnerbtm">_hightofinnerbtm</param>
    /// <param name="_section">_section</param>
    private void SetStrakeListToSplit1(
      SectionModel _section,
      double _maxYSS,
      double _minZDk,
      double _maxZDK,
      double _tsc,
      double _tbal,
      bool _isdblbotm,
      double _hightofinnerbtm)
    {
      try
      {
        _section.SubStrakeList.Clear();
        // Flattens every compartment's strake list into one list, so a strake appears once per
        // compartment entry it is stored under.
        List<LongStrake> list = ((IEnumerable<KeyValuePair<int, List<LongStrake>>>) this.LongStrakeList).SelectMany<KeyValuePair<int, List<LongStrake>>, LongStrake>((Func<KeyValuePair<int, List<LongStrake>>, IEnumerable<LongStrake>>) (x => x.Value)).ToList<LongStrake>();
        if (list == null)
        {
          Logger.Instance.LogEntry("SetStrakeListToSplit - Strake List empty", EnumCategory.Error, EnumPriority.Critical);
        }
        else
        {
          // Band limits in model units: Y runs from 500 past the widest side shell point down to
          // -500, and Z from 500 above the deck top down to 3000 below the lowest deck point. With
          // _maxZDK = 24000, maxZ is 24500.
          double maxY = _maxYSS + 500.0;
          double num1 = -500.0;
          double maxZ = _maxZDK + 500.0;
          double num2 = _minZDk - 3000.0;
          double num3 = 0.0;
          // Inner bottom strakes, if any, set the lower band level num3 from real geometry instead
          // of the estimate below.
          List<StrakeModel> list2 = (_section.StrakeList).Where<StrakeModel>((Func<StrakeModel, bool>) (p => p.MemberType.Value.Value == StrakeTypes.InnerBottom)).ToList<StrakeModel>();
          if (list2 != null && list2.Count<StrakeModel>() > 0)
          {
            // Joins long strakes to the inner bottom models by strake id and takes the lowest Z of
            // all their vertices as the band level.
            num3 = list.Join<LongStrake, StrakeModel, int, LongStrake>((IEnumerable<StrakeModel>) list2, (Func<LongStrake, int>) (a => a.StrakeId), (Func<StrakeModel, int>) (b => b.StrakeID.Value), (Func<LongStrake, StrakeModel, LongStrake>) ((a, b) => a)).ToList<LongStrake>().SelectMany<LongStrake, devDept.Geometry.Point3D>((Func<LongStrake, IEnumerable<devDept.Geometry.Point3D>>) (p => p.Vertices)).Select<devDept.Geometry.Point3D, double>((Func<devDept.Geometry.Point3D, double>) (p => p.Z)).Min();
          }
          else
          {
            // Without an inner bottom the level is one third of the way down from deck to inner
            // bottom height; with _maxZDK = 24000 and _hightofinnerbtm = 2000 this gives 24000 -
            // 22000 / 3 = 16666.67.
            double num4 = _maxZDK;
            double num5 = (_maxZDK - _hightofinnerbtm) / 3.0;
            num3 = num4 - num5;
          }
          // The first reference line is sloped: it runs from the outer Y at the low deck level
          // minus 3000 to the Y of the highest deck point at the high deck level minus 3000. The
          // second is horizontal at num3 out to the centreline.
          double num6 = this.GetYForMaxZofDeck(_section);
          Line eyeshotDeckLine1 = new Line(new devDept.Geometry.Point3D(0.0, maxY, _minZDk - 3000.0), new devDept.Geometry.Point3D(0.0, num6, _maxZDK - 3000.0));
          Line eyeshotDeckLine2 = new Line(new devDept.Geometry.Point3D(0.0, maxY, num3), new devDept.Geometry.Point3D(0.0, 0.0, num3));
          
          // Every long strake starts with itself as its only sub-strake, so a count below two
          // later means the strake was not split.
          foreach (LongStrake longStrake in list)
          {
            longStrake.SubStrakes.Clear();
            longStrake.SubStrakes.Add(longStrake);
          }
          // Iterates over a copy because sub-strake models are removed from the same StrakeList
          // inside the loop.
          foreach (StrakeModel strakeModel in _section.StrakeList.ToList<StrakeModel>())
          {
            try
            {
              // Sub-strake models from an earlier split are taken out of the section list and out
              // of every parent's child id list, so that repeated runs do not keep stale children.
              if (strakeModel.SubStrake != null && strakeModel.SubStrake.Count > 1)
              {
                strakeModel.SubStrake.ForEach((Action<StrakeModel>) (p => _section.StrakeList.Remove(p)));
                foreach (int key in _section.ChildListUnderStrake.Keys)
                {
                  foreach (StrakeModel childStrake in strakeModel.SubStrake)
                  {
                    if (_section.ChildListUnderStrake[key].Contains(childStrake.StrakeID.Value))
                      _section.ChildListUnderStrake[key].Remove(childStrake.StrakeID.Value);
                  }
                }
                strakeModel.SubStrake.Clear();
              }
            }
            catch (Exception ex)
            {
              Logger.Instance.LogEntry("Corrosion Substrake split failed for strakemodel in section's StrakeList in SetStrakeListToSplit", "", ex, EnumCategory.Error, EnumPriority.Critical);
            }
          }
          // Strakes with more than two combined compartment points are shared by several
          // compartments and get one piece per segment between neighbouring points; three points
          // give two pieces.
          List<LongStrake> deckSharedStrakes = list.Where<LongStrake>((Func<LongStrake, bool>) (p => p.CombinedCompartments.Count > 2)).ToList<LongStrake>();
          foreach (LongStrake longStrake1 in deckSharedStrakes)
          {
            try
            {
              // Clearing here also drops the self entry added above, so a split strake holds only
              // its pieces.
              longStrake1.SubStrakes.Clear();
              for (int index = 0; index < longStrake1.CombinedCompartments.Count - 1; ++index)
              {
                ICurve crvX;
                longStrake1.SubCurve((devDept.Geometry.Point3D) longStrake1.CombinedCompartments[index], 
                  (devDept.Geometry.Point3D) longStrake1.CombinedCompartments[index + 1], out crvX);
                // If no curve is found between the points in their stored order, the call is
                // repeated with the two points swapped.
                if (crvX == null)
                  longStrake1.SubCurve((devDept.Geometry.Point3D) longStrake1.CombinedCompartments[index + 1],
                    (devDept.Geometry.Point3D) longStrake1.CombinedCompartments[index], out crvX);
                // Each piece carries the parent's compartment and strake ids and the corrosion
                // sub-strake type, and receives the segment curve before it is added to the
                // parent.
                LongStrake longStrake3 = GetCorrosionSubStrake(longStrake1.CompartmentID,
                  longStrake1.StrakeId, longStrake1.CombinedCompartmentsIDs, StrakeTypes.CORROSION_VALUATION_SUBSTRAKE);
                this.AddSubStrakeWithCurve(longStrake3, crvX);
                longStrake1.SubStrakes.Add(longStrake3);
              }
            }
            catch (Exception ex)
            {
              Logger.Instance.LogEntry("Corrosion Substrake split failed for strake shared by compartment in SetStrakeListToSplit", "", ex, EnumCategory.Error, EnumPriority.Critical);
            }
          }
          // Horizontal lines spanning the band's Y range at the deck margin, the 3000 drop, the
          // inner bottom level, Tsc and Tbal; only their end points are used to build screen
          // rectangles.
          Line line1 = new Line(0.0, maxY, maxZ, 0.0, num1, maxZ);
          Line line2 = new Line(0.0, maxY, num2, 0.0, num1, num2);
          Line line3 = new Line(0.0, maxY, num3, 0.0, num1, num3);
          Line line4 = new Line(0.0, maxY, _tsc, 0.0, 0.0, _tsc);
          Line line5 = new Line(0.0, maxY, _tbal, 0.0, 0.0, _tbal);

          // This loop first sets all visible entities to not selected and then
	// sets longstrakes to selectable
	
          foreach (Entity eyeshotEntity in this.m_viewPort.Entities)
            eyeshotEntity.Selectable = false;
          
          // The Strake layer is made visible so its entities can be returned by the screen-region
          // queries below.
          int layerId = this.m_viewPort.Layers.IndexOf("Strake");
          List<Entity> list3 = ((IEnumerable<Entity>) this.m_viewPort.Entities).Where<Entity>((Func<Entity, bool>) (entity => entity is LongStrake)).ToList<Entity>();
         
          foreach (Entity eyeshotEntity in list3)
            eyeshotEntity.Selectable = true;

          this.m_viewPort.Layers[layerId].Visible = true;

          // Get the eyeshot entities within the specified region
          int itemCount1 = 0;
          int itemCount2 = 0;
          Point screenStartPos;
          int[] allEnclosedEntityIds;
          int[] source3;
          try
          {
            // Get2DSize projects two corner points to a screen origin plus height (itemCount1) and
            // width (itemCount2), which is why the rectangles take itemCount2 before itemCount1.
            this.Get2DSize(line1.StartPoint, line2.EndPoint,out screenStartPos, out itemCount1, out itemCount2);
            // Return 3D models crossing the region
            source3 = this.m_viewPort.GetAllCrossingEntities(new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1));
            // Return 3D models enclosed by the region
            allEnclosedEntityIds = this.m_viewPort.GetAllEnclosedEntities(new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1));

          }
          catch (Exception ex)
          {
            Logger.Instance.LogEntry("Get2DSize failed as Deck and 3m line", "", ex, EnumCategory.Error, EnumPriority.Critical);
            return;
          }

          int[] source4;
          int[] _allLowerCrossingsEntityIds;
          try
          {
            Get2DSize(line1.StartPoint, line3.EndPoint,
              out screenStartPos, out itemCount1, out itemCount2);
            // The extra 10 pixels of height reach slightly past the num3 line, so strakes lying on
            // it still count as enclosed.
            source4 = this.m_viewPort.GetAllCrossingEntities(new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1 + 10));
            _allLowerCrossingsEntityIds = this.m_viewPort.GetAllEnclosedEntities(new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1 + 10));
          }
          catch (Exception ex)
          {
            Logger.Instance.LogEntry("Get2DSize failed as Deck and 1/3m line", "", ex, EnumCategory.Error, EnumPriority.Critical);
            return;
          }
          int[] numArray1 = (int[]) null;
          int[] numArray2 = (int[]) null;

          try
          {
            // The Tsc to Tbal band; if the two drafts are equal the rectangle has no height and
            // the error is logged before the method stops.
            Get2DSize(line4.StartPoint, line5.EndPoint, out screenStartPos, out itemCount1, out itemCount2);

            numArray1 = this.m_viewPort.GetAllCrossingEntities(
	         new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1));

            numArray2 = this.m_viewPort.GetAllEnclosedEntities(
	         new Rectangle(screenStartPos.X, screenStartPos.Y, itemCount2, itemCount1));
          }
          catch (Exception ex)
          {
            Logger.Instance.LogEntry
            ("Get2DSize failed as Tsc and Tbal are same", "", ex, EnumCategory.Error, EnumPriority.Critical);
            return;
          }
          // Strakes that touch the deck-to-num3 rectangle without lying fully inside it, which are
          // the ones that straddle its edges.
          IEnumerable<int> _allUpperCrossingsEntityIds = source4.Except<int>
            ((IEnumerable<int>) _allLowerCrossingsEntityIds);
          int[] _ids;
          // When num3 is below the 3000 drop, strakes fully within the deck-to-3000 band are
          // Middle and those reaching down to num3 are Lower; otherwise the num3 band is Middle
          // and the remaining deck-to-3000 strakes are Upper.
          if (num3 < num2)
          {
            StrakeRegions _addRegions2 = StrakeRegions.Middle;
            _ids = allEnclosedEntityIds;
            this.AssignCorrosionRegion(_addRegions2, _ids);
            _ids = ((IEnumerable<int>) _allLowerCrossingsEntityIds).Except<int>((IEnumerable<int>) allEnclosedEntityIds).ToArray<int>();
            StrakeRegions _addRegions3 = StrakeRegions.Lower;
            this.AssignCorrosionRegion(_addRegions3, _ids);
          }
          else
          {
            StrakeRegions _addRegions4 = StrakeRegions.Middle;
            _ids = _allLowerCrossingsEntityIds;
            this.AssignCorrosionRegion(_addRegions4, _ids);
            _ids = ((IEnumerable<int>) allEnclosedEntityIds).Except<int>((IEnumerable<int>) 
              _allLowerCrossingsEntityIds).ToArray<int>();
            StrakeRegions _addRegions5 = StrakeRegions.Upper;
            this.AssignCorrosionRegion(_addRegions5, _ids);
          }
          // Only entities whose bounding box equals a child strake model's box exactly get the
          // TscBal region; a single failure here ends the whole method.
          List<StrakeModel> childStrakes = this.GetChildStrakes(_section);
          foreach (int entityId in numArray2)
          {
            try
            {
              LongStrake strake = this.m_viewPort.Entities[entityId] as LongStrake;
              if (childStrakes.Where<StrakeModel>((Func<StrakeModel, bool>) (p => strake.MaxX == (double) p.MaxX && strake.MinX == (double) p.MinX && strake.MaxY == (double) p.MaxY && strake.MinY == (double) p.MinY && strake.MaxZ == (double) p.MaxZ && strake.MinZ == (double) p.MinZ)).Count<StrakeModel>() > 0)
                strake.AddSubStrakeRegion(StrakeRegions.TscBal);
            }
            catch (Exception ex)
            {
              Logger.Instance.LogEntry("Corrosion Substrake split failed for Strake Id Enclosed in tscBal in SetStrakeListToSplit", "", ex, EnumCategory.Error, EnumPriority.Critical);
              return;
            }
          }
          // Strakes crossing the band edges are handled by the helpers, which receive the sloped
          // and horizontal reference lines and the band levels num2 and num3.
          this.AssignCorrosionRegionForTscTBalSplit(childStrakes, line4, line5, list);
          this.AssignCorrosionRegionFor3MSplit(source3, eyeshotDeckLine1, list.Count, num2, num3);
          this.AssignCorrosionRegionFor1_3Split(_allUpperCrossingsEntityIds, eyeshotDeckLine2, list.Count, num2, num3);
          Logger.Instance.LogEntry("Corrosion Sub strake Started ", EnumCategory.Trace);
          LongStrake eyeshotStrk = null;
          foreach (Entity eyeshotItem in list3)
          {
            eyeshotStrk = (LongStrake) eyeshotItem;
            // Parent models are looked up by strake id in m_sectionDataModel rather than in
            // _section, and each needs a SubStrake list before pieces are added.
            StrakeModel strakeModel = ((IEnumerable<StrakeModel>) this.m_sectionDataModel.StrakeList).FirstOrDefault<StrakeModel>
              ((Func<StrakeModel, bool>) (p => p.StrakeID.Value == eyeshotStrk.StrakeId));
            if (strakeModel.SubStrake == null)
            {
              strakeModel.SubStrake = new List<StrakeModel>();
            }
            // An unsplit strake keeps a single entry, so its region is written straight to the
            // parent model.
            if (eyeshotStrk.SubStrakes.Count < 2)
            {
              strakeModel.StrakeRegion.Value = eyeshotStrk.GetStrakeRegion();
              
              Logger.Instance.LogEntry
                (string.Format("Parent strakeID = {0} \t parent strake name = {1} \t strake Region = {2}\n", 
                new object[3] 
                {
                   (object) strakeModel.StrakeID.Value,
                   (object) strakeModel.StrakeName.Value,
                   (object) strakeModel.StrakeRegion.Value
                }), EnumCategory.Trace);
            }
            else
            {
              // The self entry is removed so that only real pieces become child models.
              if (eyeshotStrk.SubStrakes.Contains(eyeshotStrk))
                eyeshotStrk.SubStrakes.Remove(eyeshotStrk);

              foreach (LongStrake longStrake4 in eyeshotStrk.SubStrakes)
              {
                try
                {
                  if (longStrake4 != null)
                  {
                    // Zero-length pieces are skipped, so a parent may end up with fewer children
                    // than pieces.
                    if (longStrake4.Length() > 0.0)
                    {
                       // create child strake model and update
                       // parameters values
                      StrakeModel strakeModel1 = new StrakeModel();
                      strakeModel1.Section = _section;
                      strakeModel1.StrakeID.Value = this.GetNextStrakeId(this.m_sectionDataModel);
                      strakeModel1.MemberType.Value = strakeModel.MemberType.Value;
                      strakeModel1.FrameNumber.Value = strakeModel.FrameNumber.Value;
                      strakeModel1.Side.Value = strakeModel.Side.Value;
                      strakeModel1.TopBottom.Value = strakeModel.TopBottom.Value;
                      // Regen with a 0.1 tolerance refreshes the piece geometry before its start
                      // and end points are read into the model.
                      longStrake4.Regen(0.1);
                      strakeModel1.StartY.Value = longStrake4.StartPoint.Y;
                      strakeModel1.StartZ.Value = longStrake4.StartPoint.Z;
                      strakeModel1.EndY.Value = longStrake4.EndPoint.Y;
                      strakeModel1.EndZ.Value = longStrake4.EndPoint.Z;
                      // A piece left with the All region takes on its parent's region before the
                      // value is stored.
                      if (longStrake4.GetStrakeRegion() == StrakeRegions.All)
                        longStrake4.AddSubStrakeRegion(eyeshotStrk.GetStrakeRegion());
                      strakeModel1.StrakeRegion.Value = longStrake4.GetStrakeRegion();
                      if (!strakeModel.SubStrake.Contains(strakeModel1))
                        strakeModel.SubStrake.Add(strakeModel1);
                      Logger.Instance.LogEntry(string.Format("Parent strakeID = {0} \t parent strake name = {1} \t Substrake ID = {2}\t, substrake Region = {3}\n", (object) strakeModel.StrakeID.Value, (object) strakeModel.StrakeName.Value, (object) strakeModel1.StrakeID.Value, (object) strakeModel1.StrakeRegion.Value), EnumCategory.Trace);
                    }
                  }
                }
                catch (Exception ex)
                {
                  Logger.Instance.LogEntry("Corrosion substrake split failed for longstrake in eyeshot strake's substrakes in SetStrakeListToSplit", "", ex, EnumCategory.Error, EnumPriority.Critical);
                }
              }
            }
            // Each processed strake is made unselectable, so after the loop no LongStrake stays
            // selectable.
            eyeshotItem.Selectable = false;
          }
          Logger.Instance.LogEntry("Corrosion Sub strake ended", EnumCategory.Trace);

          // Selection goes back to the Space layer, whose index is looked up again for each entity
          // tested.
          foreach (Entity eyeshotItem in ((IEnumerable<Entity>) this.m_viewPort.Entities).Where<Entity>((Func<Entity, bool>) (entity => entity.LayerIndex == this.m_viewPort.Layers.IndexOf("Space"))))
          {
            eyeshotItem.Selectable = true;
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure not caught by the inner handlers lands here with Normal priority and leaves
        // the split partly done.
        Logger.Instance.LogEntry("Corrosion sub strake split failed in SetStrakeListToSplit", "", ex, EnumCategory.Error, EnumPriority.Normal);
      }
    }
  }
}
