namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// The static form of ObjectExtension.MemberClone that the parameter pages call.
    /// </summary>
    public static class MemberCloneExtension
    {
        public static void MemberClone<T>(T target, T source)
        {
            ObjectExtension.MemberClone(target, source);
        }
    }
}
