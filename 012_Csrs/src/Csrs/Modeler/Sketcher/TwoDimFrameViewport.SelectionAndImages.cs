/*
 * Handles cargo selection, key handling, image export and layout for the 2D frame viewport.
 * SelectCargoInLoads takes a hold or tank index and a tank name. When it does not publish
 * BasicDataBHDFTGUIEvents instead, it clears the viewport's entity selection and marks the
 * matching item in a collection chosen by the runtime view type. For holds with layers, it then
 * loads a section table chosen by ship type. The image methods read from m_frame2dView, and
 * InitializeComponent builds a grid that hosts a WinForms frame view and a checkbox.
 */
namespace Csrs.Modeler.Sketcher
{
  using Csrs.Common.CommonEntities;
  using Csrs.Common.CommonEntities.Enumeration;
  using Csrs.Common.Constants;
  using Csrs.Common.EventAggregator;
  using Csrs.Common.StructuralObjects;
  using Csrs.DataModel.Entities;
  using Csrs.Modeler.Interfaces;
  using devDept.Eyeshot;
  using devDept.Eyeshot.Entities;
  using devDept.Graphics;
  using Microsoft.Practices.Prism.Events;
  using Microsoft.Practices.ServiceLocation;
  using Newtonsoft.Json;
  using System;
  using System.Collections.Concurrent;
  using System.Data;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Linq;
  using System.Windows.Controls;
  using System.Windows.Forms;
  using System.Windows.Forms.Integration;
  using WinFormMouseEventArgs = System.Windows.Forms.MouseEventArgs;
  using WinFormMouseEventHandler = System.Windows.Forms.MouseEventHandler;
  using WpfControlPanel = System.Windows.Controls.StackPanel;
  using WpfMouseEventArgs = System.Windows.Input.MouseEventArgs;
  using WpfPoint = System.Windows.Point;

  /// <summary>
  /// Interaction logic for TwoDimFrameViewport
  /// </summary>
  public partial class TwoDimFrameViewport : System.Windows.Controls.UserControl, IFrameSketcher
  {
    /// <summary>
    /// Selects the cargo in loads.
    /// </summary>
    /// <param name="indx">The indx.</param>
    /// <param name="tankName">Name of the tank.</param>
    private void SelectCargoInLoads(int? indx, string tankName)
    {
      // A null, zero or negative index skips all selection work and only publishes
      // BasicDataBHDFTGUIEvents with true, in the else branch at the end.
      if (indx != null && indx > 0)
      {
        // Index 1 on any tank except "Side" also publishes the event instead of selecting. Side
        // tanks are offset by one rather than two, so index 1 is a real side tank.
        if (indx == 1 && tankName != "Side")
        {
          eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(true);
        }
        else
        {
          // The query is turned into a list before the flags change, and every viewport entity is
          // deselected. Only the highlight set below stays visible.
          m_frame2dView.Entities.Where(p => p.Selected == true).ToList().ForEach(p => p.Selected = false);
          // Based on cargo tank the corresponding loads will be highlighted
          switch (this.GetType().Name.Trim())
          {
            case "CargoTankView":
              if (tankName != "Center" && tankName != "Side")
              {
                // Regular and Center entries are offset by two: index 2 selects element 0, and
                // index 3 selects element 1.
                if (this.TankInformations != null && this.TankInformations.Count() > 0 && indx > 1 && this.TankInformations[Convert.ToInt32(indx - 2)] != null)
                {
                  this.TankInformations[Convert.ToInt32(indx - 2)].IsSelected = true;
                }
                if (this.CargoTanks != null && Enumerable.Count(this.CargoTanks) > 0 && indx > 1 && this.CargoTanks[Convert.ToInt32(indx - 2)] != null)
                {
                  this.CargoTanks[Convert.ToInt32(indx - 2)].IsSelected = true;
                }
              }
              else if (this.TankInformations != null && this.TankInformations.Count() > 0 && tankName == "Center")
              {
                if (indx > 1 && this.TankInformations[Convert.ToInt32(indx - 2)] != null)
                {
                  this.TankInformations[Convert.ToInt32(indx - 2)].IsSelected = true;
                }
              }
              else if (this.CargoTanks != null && Enumerable.Count(this.CargoTanks) > 0 && tankName == "Side" && indx > 0 && this.CargoTanks[Convert.ToInt32(indx - 1)] != null)
              {
                this.CargoTanks[Convert.ToInt32(indx - 1)].IsSelected = true;
              }
              break;
            case "CargoHoldView":
              // In CargoHoldView the ShipLoad text picks the list. "RuleDefined" uses
              // CHRuleDefine_1, "Additional" uses AdditionalHold_1, and any other value marks
              // nothing.
              if (this.CHRuleDefine_1 != null && Enumerable.Count(this.CHRuleDefine_1) > 0 && this.ShipLoad.Trim().CompareTo("RuleDefined") == 0)
              {
                if (indx > 1 && this.CHRuleDefine_1[Convert.ToInt32(indx - 2)] != null)
                {
                  this.CHRuleDefine_1[Convert.ToInt32(indx - 2)].IsSelected = true;
                }
              }
              else if (this.AdditionalHold_1 != null && Enumerable.Count(this.AdditionalHold_1) > 0 && this.ShipLoad.Trim().CompareTo("Additional") == 0 && indx > 1 && this.AdditionalHold_1[Convert.ToInt32(indx - 2)] != null)
              {
                this.AdditionalHold_1[Convert.ToInt32(indx - 2)].IsSelected = true;
              }
              break;
            case "SteelCoilView":
              if (this.Holds != null && Enumerable.Count(this.Holds) > 0 && indx > 1 && this.Holds[Convert.ToInt32(indx - 2)] != null)
              {
                this.Holds[Convert.ToInt32(indx - 2)].IsSelected = true;
              }
              break;
          }

          // The hold arrays use offset one, unlike the selection lists above. For example, index 3
          // reads CargoHolds[2] while TankInformations[1] was marked.
          if (tankName != "Center" && tankName != "Side" && indx > 1)
          {
            // The stored LayerCount is raised by one before use. A stored 2 passes 3, and a stored
            // 0 gives 1, which skips table loading.
            var layerCount = this.CargoHolds[Convert.ToInt32(indx - 1)].LayerCount.Value + 1;
            var aftFrame = this.CargoHolds[Convert.ToInt32(indx - 1)].AftBulkhead.FrameNumber;
            var foreFrame = this.CargoHolds[Convert.ToInt32(indx - 1)].ForeBulkhead.FrameNumber;
            if (layerCount > 1)
            {
              // Bulk carriers build a section type table, while tankers and ore carriers load a
              // section table. Other ship types load nothing.
              if (CurrentShipType() == ShipType.BulkCarrier)
                CreateSectionTypeTable(aftFrame, foreFrame, layerCount);
              else if (CurrentShipType() == ShipType.Tanker)
                LoadSectionTable(aftFrame, foreFrame, layerCount);
              else if (CurrentShipType() == ShipType.OreCarrier)
                LoadSectionTable(aftFrame, foreFrame, layerCount);
            }
          }
          else if (tankName == "Center" && indx > 1)
          {
            // Center holds load their own table only for ore carriers, with no minimum layer
            // count.
            var aftFrame = this.CenterCargoHolds[Convert.ToInt32(indx - 1)].AftBulkhead.FrameNumber;
            var layerCount = this.CenterCargoHolds[Convert.ToInt32(indx - 1)].LayerCount.Value + 1;
            var foreFrame = this.CenterCargoHolds[Convert.ToInt32(indx - 1)].ForeBulkhead.FrameNumber;
            if (CurrentShipType() == ShipType.OreCarrier)
              LoadCenterSectionTable(aftFrame, foreFrame, layerCount);
          }
          else if (tankName == "Side" && indx > 0)
          {
            // Side holds mirror the Center case, offset by one, with a table loaded only for ore
            // carriers.
            var aftFrame = this.SideCargoHolds[Convert.ToInt32(indx - 1)].AftBulkhead.FrameNumber;
            var layerCount = this.SideCargoHolds[Convert.ToInt32(indx - 1)].LayerCount.Value + 1;
            var foreFrame = this.SideCargoHolds[Convert.ToInt32(indx - 1)].ForeBulkhead.FrameNumber;
            if (CurrentShipType() == ShipType.OreCarrier)
              LoadSideSectionTable(aftFrame, foreFrame, layerCount);
          }
        }
      }
      else
      {
        // Reached when the index is null or not positive.
        eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(true);
      }
    }

    /// <summary>
    /// Marks the delete key as handled.
    /// </summary>
    /// <param name="e">The key event data.</param>
    protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
    {
      // Delete is marked handled so it goes no further. Other keys are left untouched, and the
      // base handler is not called.
      if (e.Key == System.Windows.Input.Key.Delete)
      {
        e.Handled = true;
      }
    }

    private void m_frame2dView_MouseMove(object sender, WinFormMouseEventArgs e)
    {
    }

    /// <summary>
    /// Saves the graphics image.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    public void SaveGraphicsImage(string fileName)
    {
      // The render of m_frame2dView is written as a JPEG to the given path, with 3 as the first
      // argument.
      m_frame2dView.WriteToFileRaster(3, fileName, ImageFormat.Jpeg);
    }

    /// <summary>
    /// Get Bitmap image form views
    /// </summary>
    /// <returns>Get Bitmap image form views</returns>
    public Bitmap GetBitmapImage()
    {
      // The bitmap comes from m_frame2dView and is handed straight to the caller.
      Bitmap bmp = m_frame2dView.RenderToBitmap(1, true, false);
      return bmp;
    }

    /// <summary>
    /// Builds the viewport layout.
    /// </summary>
    public void InitializeComponent()
    {
      var layoutGrid = new System.Windows.Controls.Grid();
      layoutGrid.SizeChanged += Grid_SizeChanged_1;

      winFormHost = new WindowsFormsHost();
      longFrame2DView = new LongFrame2DView();
      winFormHost.Child = longFrame2DView;
      layoutGrid.Children.Add(winFormHost);

      winFormHostcheckbox = new WindowsFormsHost();
      _showAllCheckbox = new System.Windows.Forms.CheckBox();
      _showAllCheckbox.Click += ShowAllWebFrames;
      winFormHostcheckbox.Child = _showAllCheckbox;
      layoutGrid.Children.Add(winFormHostcheckbox);

      this.Content = layoutGrid;
    }

    public partial class EntityData
    {
      /// <summary>
      /// Get or Set value of Row ID.
      /// </summary>
      public int RowID { get; set; }

      /// <summary>
      /// Get or Set value of Entity ID .
      /// </summary>
      public int EntityID { get; set; }

      /// <summary>
      /// Get or Set value of WebFrameType.
      /// </summary>
      public FrameType WebFrameType { get; set; }

      /// <summary>
      /// Get or Set value of TextInfo.
      /// </summary>
      public string TextInfo { get; set; }
    }
  }
}
