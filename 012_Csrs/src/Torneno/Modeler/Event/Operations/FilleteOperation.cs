/*
 * Collects two picked lines and a fillet radius while the user works in the viewport. Each click
 * that hits an entity stores it as the first line on the first hit and as the second line on every
 * later hit, then raises completion. A modal radius popup reads the radius on Accept and raises
 * completion, or raises cancellation on Decline. CompeltedEvent packs both lines and the radius
 * into a CompletedEventArgs under string keys.
 */
using Csrs.Modeler.Sketcher;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.Modeler.Event.Operations
{
    internal partial class FilleteOperation : BaseOperations
    {
        CompletedEventArgs m_completedEvent;
        private Line m_firstLine;
        private Line m_secondLine;

        double m_radius;
        /// <summary>
        /// Number of lines picked so far; it only ever goes from 0 to 1, so every click after the
        /// first overwrites the second line.
        /// </summary>
        private int cnt;
        private RadiusPopup m_radiusPopup;

        public FilleteOperation(ViewportLayout viewport) : base(viewport)
        {
        }

        /// <summary>
        /// Fillet radius
        /// </summary>
        public double Radius { get => m_radius; set => m_radius = value; }

        public Line SecondLine { get => m_secondLine; set => m_secondLine = value; }
        public Line FirstLine { get => m_firstLine; set => m_firstLine = value; }

        private void CompeltedEvent()
        {
            // Keyed entries let consumers read the lines and radius by name from EventData.
            m_completedEvent = new CompletedEventArgs("");
            m_completedEvent.EventData.Add("FirstLine", m_firstLine);
            m_completedEvent.EventData.Add("SecondtLine", m_secondLine);
            m_completedEvent.EventData.Add("Radius", m_radius);
        }

        private void PopupRadius()
        {
            // The window takes its position and size from its own Margin: Left and Top give the
            // position, and Right and Bottom give the width and height.
            m_radiusPopup = new RadiusPopup();
            m_radiusPopup.Owner = System.Windows.Application.Current.MainWindow;
            m_radiusPopup.Left = m_radiusPopup.Margin.Left;
            m_radiusPopup.Top = m_radiusPopup.Margin.Top;
            m_radiusPopup.Width = m_radiusPopup.Margin.Right;
            m_radiusPopup.Height = m_radiusPopup.Margin.Bottom;
            m_radiusPopup.WindowStyle = WindowStyle.None;
            m_radiusPopup.FilletMenu.VerticalOffset = -50;
            m_radiusPopup.AcceptButton.Click += m_radiusPopup_AcceptClick;
            m_radiusPopup.DeclineButton.Click += m_radiusPopup_DeclineClick;
            m_radiusPopup.IsOpen = true;
            m_radiusPopup.ShowActivated = true;
            m_radiusPopup.Topmost = false;
            // ShowDialog blocks until the popup closes, which the Accept handler does.
            m_radiusPopup.ShowDialog();
        }

        public override void OnMouseClick(MouseClickEventArgs e)
        {
            // A negative index means nothing lies under the cursor, so the click is ignored.
            var i = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            if (i < 0)
                return;

            if (cnt == 0)
            {
                // The `as` cast yields null when the picked entity is not a Line.
                m_firstLine = m_viewPort.Entities[i] as Line;
                cnt++;
            }
            else
            {
                m_secondLine = m_viewPort.Entities[i] as Line;
            }

            // This is raised after every successful pick, including the first one.
            OnCompleted(this);
        }

        private void m_radiusPopup_DeclineClick(object sender, System.Windows.RoutedEventArgs e)
        {
            OnCancelled(this, true);
        }

        private void m_radiusPopup_AcceptClick(object sender, System.Windows.RoutedEventArgs e)
        {
            m_radius = Convert.ToDouble(m_radiusPopup.InputValue.Text);
            m_radiusPopup.Close();
            OnCompleted(this, true);
        }
    }
}
