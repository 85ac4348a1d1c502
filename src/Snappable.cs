using System;

/// <summary>
/// Represents a <see cref="ScrollSnapEventHandler"/> type content.
/// </summary>
public class SnapEventArgs : EventArgs
{
    /// <summary>
    /// Represents a index of <see cref="Snappable"/> content which takes a <see cref="ISnappable"/> 
    /// interface to <see cref="TouchScrollRect"/>.
    /// </summary>
    public int Index { get; private set; }


    /// <summary>
    /// Initialize a new instance of <see cref="SnapEventArgs"/> class 
    /// with specifying a <paramref name="arg"/>.
    /// </summary>
    /// <param name="arg">A arg object will be referred.</param>
    public SnapEventArgs(int arg)
    {
        this.Index = arg;
    }
}

/// <summary>
/// A static class which provides a <see cref="ScrollSnapEventHandler"/> content to 
/// <see cref="TouchScrollRect"/>.
/// </summary>
public static class Snappable
{
    /// <summary>
    /// Represents a callback handler to indicate current <see cref="TouchScrollRect"/> status.
    /// </summary>
    public delegate void ScrollSnapEventHandler(object o, SnapEventArgs e);
}

/// <summary>
/// Specifies <see cref="ScrollSnapEventHandler"/> content contains to <see cref="ScrollRect"/>.
/// </summary>
public interface ISnappable
{
    /// <summary>
    /// Performs when <see cref="ScrollRect"/> is snapped by a user interaction of touch on screen.
    /// </summary>
    void OnSnap(SnapEventArgs e);
}
