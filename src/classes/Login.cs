namespace Facilities.classes
{
    /// <summary>
    /// The signed-in session; the host program sets it after sign-in.
    /// </summary>
    public static class Login
    {
        public static string SessionId { get; set; }
        public static int IdUsuario { get; set; }
    }
}
