using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace Csrs.CustomControls
{
  #region Frames
  /// <summary>
  /// It holds the creation,setting and getting values of start,end and step frames 
  /// </summary>
  public struct Frames
  {
    /// <summary>Value of Step for the frames</summary>
    public Double Step { get; set; }
    /// <summary>Value of start frame</summary>
    public int StartFrame { get; set; }
    /// <summary>Value of end frame</summary>
    public int EndFrame { get; set; }
    /// <summary>Value of selected frame</summary>
    public int SelectedFrame { get; set; }
    /// <summary>Returns True if a frame is selected</summary>
    public bool IsSelected { get; set; }
    /// <summary>Returns the length of the frame</summary>
    public Double Length { get { return GetLength(); } }

    /// <summary>
    /// Returns an object of Frames, which contains the complete start,end and step values.
    /// </summary>
    /// <param name="start">Value of start of the event</param>
    /// <param name="end">Value of end of the event</param>
    /// <param name="step">Value of step after the event</param>
    /// <returns>Frames structure which has the complete values</returns>
    /// <summary>A range from start to end frame with the given frame spacing (as CreateFrames).</summary>
    public Frames(int start, int end, Double step) : this()
    {
      StartFrame = start;
      EndFrame = end;
      Step = step;
    }

    public static Frames CreateFrames(int start, int end, Double step)
    {
      // SelectedFrame and IsSelected keep their defaults. A default Frames has Step 0 and is
      // therefore invalid.
      Frames frames = new Frames();
      frames.StartFrame = start;
      frames.EndFrame = end;
      frames.Step = step;

      return frames;
    }

    /// <summary>
    /// Returns whether the given values of start,end and step are valid or not.
    /// It is said to be valid if the step is not 0, start is not equal to end nad
    /// end should be greater than the start.
    /// </summary>
    /// <returns>true if the given Frame values are valid</returns>
    public bool IsValid()
    {
      // Only an exact zero step is rejected; a negative step passes.
      if (this.Step == 0)
        return false;

      // StartFrame must be strictly below EndFrame.
      if (this.StartFrame.CompareTo(this.EndFrame) == 0)
        return false;

      if (this.StartFrame.CompareTo(this.EndFrame) > 0)
        return false;

      // return true for valid frame value
      return true;
    }

    /// <summary>
    /// Returns whether the framenumber lies inside between start and end including start.
    /// </summary>
    /// <param name="frameNo">framenumber as the number of unit.</param>
    /// <returns>true if framenumber lies inside between start and end.</returns>
    public bool Contains(int frameNo)
    {
      // The range is half-open: with StartFrame 2 and EndFrame 5, frames 2, 3 and 4 are contained.
      if ((this.IsValid()) &&
          (frameNo >= this.StartFrame) &&
          (frameNo < this.EndFrame))
        return true;

      return false;
    }

    /// <summary>
    /// Returns the range (maximum length, not the duration) of this row.
    /// </summary>
    /// <returns>returns the maximum length of the row (end to start ) in time.</returns>
    public Double GetLength()
    {
      if (this.IsValid() == false)
        return 0;

      // Example: StartFrame 4, EndFrame 10 and Step 0.5 give 3.0.
      return ((this.EndFrame - this.StartFrame) * this.Step);
    }

    /// <summary>
    /// Returns the measured length of a particular frame.
    /// The measured length is deduced by the product of its index and step.
    /// </summary>
    /// <param name="frameNo">index of the frame</param>
    /// <returns>the measured length of the frame in time</returns>
    public Double GetLengthOfFrame(int frameNo)
    {
      // -1 marks an invalid range or a frame outside [StartFrame, EndFrame). With StartFrame 4 and
      // Step 0.5, frame 6 gives 1.0.
      if (this.IsValid() == false)
        return -1;

      if (frameNo >= this.EndFrame || frameNo < this.StartFrame)
        return -1;

      return (frameNo - this.StartFrame) * this.Step;
    }

    /// <summary>
    /// Returns the frameNumber that lies in the given time length.
    /// Also returns the remaining length of teh frameNumber in offset.
    /// </summary>
    /// <param name="length">time length</param>
    /// <param name="offset">remaining length within the frame</param>
    /// <returns>frame number at the given length</returns>
    public int GetFrameNumberOfLength(Double length, out Double offset)
    {
      // Every early return gives frame 0 with offset 0.
      offset = 0;

      if (this.IsValid() == false)
        return 0;

      // The length must lie in (0, Length].
      if (length <= 0 || length > this.GetLength())
        return 0;

      int retVal = (int)(length / this.Step);
      offset = length % this.Step;

      // Non-negative starts count up from StartFrame: StartFrame 4, Step 0.5 and length 1.25 give
      // frame 6 with offset 0.25. Negative starts count back from EndFrame: StartFrame -6,
      // EndFrame 0 and the same length give 0 - 2 - 1 = -3, with offset 0.5 - 0.25 = 0.25.
      if (this.StartFrame >= 0)
        retVal = retVal + this.StartFrame;
      else
      {
        retVal = this.EndFrame - retVal - (((length / this.Step - retVal) > 0.0) ? 1 : 0);
        offset = this.Step - offset;
      }

      return retVal;
    }

    /// <summary>
    /// Selects all frames being lied between and including start and end from RangeSelection in the TimelineControl
    /// provided the parameter bSelect is true.
    ///  else deselect the range.
    /// </summary>
    /// <param name="bSelect">indicator to select the frames</param>
    /// <returns>selection state of the frame </returns>
    public bool Select(bool bSelect = false)
    {
      // Only the flag changes; SelectedFrame is untouched. Called with no argument, it deselects.
      // Called on a copy of the struct, it leaves the stored value unchanged.
      this.IsSelected = bSelect;
      return this.IsSelected;
    }

  }
  #endregion
}
