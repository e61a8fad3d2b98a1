namespace Ras
{
    /// <summary>
    /// Handler signature that pairs a sender with RasDialNotify1EventArgs.
    /// </summary>
    public delegate void RasDialNotify1EventHandler(object sender, RasDialNotify1EventArgs e);
}
