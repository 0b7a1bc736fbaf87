using Csrs.Common.CommonEntities;
using Csrs.Common.EventAggregator;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;

namespace Csrs.UserInterface.ViewModels
{
    public partial class ApplicationViewModel : BaseViewModel
    {

        /// <summary>
        /// String-parameter commands; the private setters mean only this class can assign them.
        /// </summary>
        public DelegateCommand<string> ViewportCommand { get; private set; }
        public DelegateCommand<string> DimensionCommand { get; private set; }



        /// <summary>
        /// Gets or sets dynamic selection command parameters to support OnSelect command.
        /// </summary>
        public bool? IsSelect
        {
            get
            {
                return m_isSelect;
            }
            set
            {
                // Store the value first so the mode resets below and the notification both see the
                // new state.
                m_isSelect = value;
                // Only an explicit true clears the other modes; setting null or false leaves zoom,
                // pan, rotate and measure as they are. The null check is needed because the
                // property is nullable.
                if (m_isSelect != null && m_isSelect.Value)
                {
                    // Turning selection on switches off the other mouse interaction modes, so only
                    // one of them is active at a time.
                    this.IsZoom = false;
                    this.IsPan = false;
                    this.IsRotate = false;
                    this.IsMeasure = false;
                }

                // Raises the notification only for IsSelect; the four mode properties set above
                // handle their own setters.
                RaisePropertyChanged("IsSelect");
            }
        }

        /// <summary>
        /// Get Command parameters to Support Select Mouse Command
        /// </summary>
        public MouseCommandArguments SelectCmdParam
        {
            get
            {
                // A new argument object is built on every read, so each binding or caller gets its
                // own instance configured with "Select".
                MouseCommandArguments commandArgumnet = new MouseCommandArguments();
                commandArgumnet.SetProps("Select");
                return commandArgumnet;
            }
        }

        /// <summary>
        /// Specify if the command can used to execute the action or not.
        /// </summary>
        /// <param name="arg">String parameter passed to the command</param>
        /// <returns>Whether the command can be used to execute the action or not</returns>
        public virtual bool CanSelect(string arg)
        {
            // Never blocks selection: every argument, including null, is accepted.
            return true;
        }

        public virtual void OnSelect(string arg)
        {
            // The ribbon menu is hidden before the mouse action is published.
            RibbonMenuHide();
            // The raw command argument is forwarded unchanged as the payload of MouseActionEvent.
            m_eventAggregator.GetEvent<MouseActionEvent>().Publish(arg);
        }

        /// <summary>
        /// Expects the toggle's flag property to hold the new value already when called, because it
        /// only reads flags and never flips them.
        /// </summary>
        public virtual void OnViewportCommandSelect(string arg)
        {
            ViewportActionEventArgs viewportActionEventArgs = new ViewportActionEventArgs();
            RibbonMenuHideEventArgs ribbonMenuHideEventArgs = new RibbonMenuHideEventArgs();

            // Zero means no display flags; bits are OR-ed in below.
            DisplayModes displayModes = 0;
            // Replaces the toggle name with an action string chosen from the flag's current value.
            // For example, arg "Grid" with ShowGrid true becomes "ShowGrid", and with ShowGrid
            // false becomes "HideGrid".
            switch (arg)
            {
                case "Axes":
                    {
                        arg = ShowAxes ? "ShowAxes" : "HideAxes";
                        break;
                    }
                case "Grid":
                    {
                        arg = ShowGrid ? "ShowGrid" : "HideGrid";
                        break;
                    }
                case "Origin":
                    {
                        arg = ShowOrigin ? "ShowOrigin" : "HideOrigin";
                        break;
                    }
                case "Ruler":
                    {
                        arg = ShowRuler ? "ShowRuler" : "HideRuler";
                        break;
                    }
                case "NodeID":
                    {
                        arg = ShowNodeIDs ? "ShowNodeID" : "HideNodeID";
                        break;
                    }

                case "StrakeLabels":
                    {
                        arg = ShowStrakeLabels ? "ShowStrakeLabels" : "HideStrakeLabels";
                        break;
                    }
                case "StrakeID":
                    {
                        arg = ShowStrakeIDs ? "ShowStrakeID" : "HideStrakeID";
                        break;
                    }
                case "StrakeThickness":
                    {
                        arg = ShowStrakeThickness ? "ShowStrakeThickness" : "HideStrakeThickness";
                        break;
                    }
                case "StrakeMaterial":
                    {
                        arg = ShowStrakeMaterial ? "ShowStrakeMaterial" : "HideStrakeMaterial";
                        break;
                    }

                case "StiffenerLabels":
                    {
                        arg = ShowStiffenerLabels ? "ShowStiffenerLabels" : "HideStiffenerLabels";
                        break;
                    }
                case "StiffenerID":
                    {
                        arg = ShowStiffenerIDs ? "ShowStiffenerIDs" : "HideStiffenerIDs";
                        break;
                    }
                case "StiffenerMaterial":
                    {
                        arg = ShowStiffenerMaterial ? "ShowStiffenerMaterial" : "HideStiffenerMaterial";
                        break;
                    }
                case "StiffenerProfile":
                    {
                        arg = ShowStiffenerProfile ? "ShowStiffenerProfile" : "HideStiffenerProfile";
                        break;
                    }

                case "EppLabels":
                    {
                        arg = ShowEppLabels ? "ShowEppLabels" : "HideEppLabels";
                        break;
                    }
                case "EppID":
                    {
                        arg = ShowEppIDs ? "ShowEppIDs" : " HideShowEppIDs";
                        break;
                    }
                case "EPPDimension":
                    {
                        arg = ShowEppDimension ? "ShowEppDimension" : "HideShowEppDimension";
                        break;
                    }

                case "CorrosionLabels":
                    {
                        arg = ShowCorrosionLabels ? "ShowCorrosionLabels" : "HideCorrosionLabels";
                        break;
                    }
                case "StiffenerCorrosion":
                    {
                        arg = ShowStiffenerCorrosion ? "ShowStiffenerCorrosion" : "HideShowStiffenerCorrosion";
                        break;
                    }
                case "StrakeCorrosion":
                    {
                        arg = ShowStrakeCorrosion ? "ShowStrakeCorrosion" : "HideShowStrakeCorrosion";
                        break;
                    }
                case "StrakeDimension":
                    {
                        arg = ShowStrakeDimension ? "ShowStrakeDimension" : "HideStrakeDimension";
                        break;
                    }
                case "StarBoardSide":
                    {
                        arg = ShowStarBoardSide ? "ShowStarBoardSide" : "HideShowStarBoardSide";
                        break;
                    }
                // For the three Hide* toggles the meaning is inverted: a true flag gives the
                // "Hide..." action, so HideNodes true yields "HideNodes".
                case "HideNodes":
                    {
                        arg = HideNodes ? "HideNodes" : "ShowNodes";
                        break;
                    }
                case "HideSeams":
                    {
                        arg = HideSeams ? "HideSeams" : "ShowSeams";
                        break;
                    }
                case "HideStiffeners":
                    {
                        arg = HideStiffeners ? "HideStiffeners" : "ShowStiffeners";
                        break;
                    }
                default:
                    {
                        // An unrecognised name returns here before any event arguments are filled
                        // or any event is published, and the ribbon menu stays as it is.
                        return;
                    }
            }

            // The bit set is rebuilt from every flag, not just the toggled one, so each event
            // carries the complete display state. For example, with only ShowNodeIDs and
            // ShowStrakeIDs true, displayModes ends as GeometryIDs | StrakeIDs.
            if (ShowNodeIDs)
            {
                displayModes = displayModes | DisplayModes.GeometryIDs;
            }

            if (ShowStrakeLabels)
            {
                displayModes = displayModes | DisplayModes.StrakeLabels;
            }

            if (ShowStrakeIDs)
            {
                displayModes = displayModes | DisplayModes.StrakeIDs;
            }

            if (ShowStrakeMaterial)
            {
                displayModes = displayModes | DisplayModes.StrakeMaterials;
            }

            if (ShowStrakeThickness)
            {
                displayModes = displayModes | DisplayModes.StrakeThickness;
            }
            if (ShowStrakeDimension)
            {
                displayModes = displayModes | DisplayModes.StrakeDimension;
            }

            if (ShowStiffenerLabels)
            {
                displayModes = displayModes | DisplayModes.StiffenerLabels;
            }

            if (ShowStiffenerIDs)
            {
                displayModes = displayModes | DisplayModes.StiffenerIDs;
            }

            if (ShowStiffenerMaterial)
            {
                displayModes = displayModes | DisplayModes.StiffenerMaterials;
            }
            if (ShowStiffenerProfile)
            {
                displayModes = displayModes | DisplayModes.StiffenerProfiles;
            }
            if (ShowEppLabels)
            {
                displayModes = displayModes | DisplayModes.EppLabels;
            }

            if (ShowEppIDs)
            {
                displayModes = displayModes | DisplayModes.EppIDs;
            }

            if (ShowEppDimension)
            {
                displayModes = displayModes | DisplayModes.EPPDimension;
            }

            if (ShowCorrosionLabels)
            {
                displayModes = displayModes | DisplayModes.CorrosionLabels;
            }
            if (ShowStiffenerCorrosion)
            {
                displayModes = displayModes | DisplayModes.StiffenerCorrosion;
            }

            if (ShowStrakeCorrosion)
            {
                displayModes = displayModes | DisplayModes.StrakeCorrosion;
            }

            // The Origin bit is taken from IsOriginVisible, while the "Origin" action string above
            // uses ShowOrigin.
            if (IsOriginVisible)
            {
                displayModes = displayModes | DisplayModes.Origin;
            }

            if (ShowStarBoardSide)
            {
                displayModes = displayModes | DisplayModes.StarBoardSide;
            }
            // The Hide* flags set bits that mark elements to hide. All other bits here mark things
            // to show.
            if (HideNodes)
            {
                displayModes = displayModes | DisplayModes.HideNodes;
            }

            if (HideSeams)
            {
                displayModes = displayModes | DisplayModes.HideSeams;
            }

            if (HideStiffeners)
            {
                displayModes = displayModes | DisplayModes.HideStiffeners;
            }

            // The action string and the combined bit set travel together in one argument object,
            // so subscribers get both the change and the full state.
            viewportActionEventArgs.SetAction(arg);
            viewportActionEventArgs.SetDisplayModes(displayModes);
            // The ribbon event arguments carry only the three hide selections; the other display
            // flags are not part of it.
            ribbonMenuHideEventArgs.SetIsHideNodeSelected(HideNodes);
            ribbonMenuHideEventArgs.SetIsHideSeamSelected(HideSeams);
            ribbonMenuHideEventArgs.SetIshideStiffenerSelected(HideStiffeners);
            // The ribbon menu is hidden before either event goes out.
            RibbonMenuHide();

            // The viewport event is published for every recognised toggle, whatever the current
            // tab is.
            m_eventAggregator.GetEvent<ViewPortActionEvent>().Publish(viewportActionEventArgs);
            // The ribbon hide event is published only when the current tab title is exactly
            // "Longitudinal Modeling". A null or different tab skips it.
            if (CurrentTab != null && CurrentTab == "Longitudinal Modeling")
            {
                m_eventAggregator.GetEvent<RibbonMenuHideEvent>().Publish(ribbonMenuHideEventArgs); //RibbonMenuHide
            }
        }
    }
}
