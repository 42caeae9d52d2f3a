namespace GRDataLink
{
    /// <summary>
    /// The data link in use: the online one unless the host program sets another.
    /// </summary>
    public static class DataLinkProxy
    {
        public static IDataLink DataLink { get; set; } = new RemoteDataLink();
    }
}
