using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Interfaces;

namespace Csrs.CustomControls
{
  /// <summary>
  /// The busy window registered as IBusyIndicator "BusyIndicator": it shows a message while a
  /// piece of work runs on a worker thread, offers Cancel, and closes when the work ends.
  /// </summary>
  public class CsrsApplicationBusyIndicator : Window, IBusyIndicator
  {
    private readonly TextBlock m_message = new TextBlock { Margin = new Thickness(10) };
    private Action m_doCancel;

    public CsrsApplicationBusyIndicator()
    {
      Title = "Please wait";
      SizeToContent = SizeToContent.WidthAndHeight;
      ResizeMode = ResizeMode.NoResize;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      var cancel = new CsrsButton { Content = "Cancel", Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
      cancel.Click += (s, e) => { m_doCancel?.Invoke(); CloseWindow(); };
      var panel = new StackPanel();
      panel.Children.Add(m_message);
      panel.Children.Add(cancel);
      Content = panel;
    }

    /// <summary>
    /// Runs doWork with the window shown; when maxTime1 seconds pass first, the work is
    /// cancelled. continueWith runs after the work, whichever way it ended.
    /// </summary>
    public void SetApplicationState(Action doWork, string message, double maxTime1, Action doCancel = null, Action continueWith = null)
    {
      Run(doWork, message, TimeSpan.FromSeconds(maxTime1), doCancel, continueWith);
    }

    public void SetApplicationState(Action doWork, string message, Action doCancel = null, Action continueWith = null)
    {
      Run(doWork, message, Timeout.InfiniteTimeSpan, doCancel, continueWith);
    }

    private void Run(Action doWork, string message, TimeSpan limit, Action doCancel, Action continueWith)
    {
      m_doCancel = doCancel;
      m_message.Text = message;
      ShowWindow();
      Task work = Task.Factory.StartNew(doWork);
      Task.Factory.StartNew(() =>
      {
        if (!work.Wait(limit))
        {
          m_doCancel?.Invoke();
        }
        Dispatcher.Invoke(new Action(CloseWindow));
        continueWith?.Invoke();
      });
    }

    public void ShowWindow()
    {
      if (Owner == null && Application.Current != null && Application.Current.MainWindow != this)
      {
        Owner = Application.Current.MainWindow;
      }
      Show();
    }

    public void ShowWindow_rerun()
    {
      ShowWindow();
    }

    public void CloseWindow()
    {
      Hide();
    }
  }
}
