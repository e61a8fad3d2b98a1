namespace Ras
{
    /// <summary>
    /// Handler signature that pairs a sender with RasDialNotify2EventArgs.
    /// </summary>
    public delegate void RasDialNotify2EventHandler(object sender, RasDialNotify2EventArgs e);
}
