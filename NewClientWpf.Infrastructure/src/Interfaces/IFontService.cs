/*
 * Contract for loading a font that is given as a single string.
 */
namespace NewClientWpf.Infrastructure.Interfaces
{
    /// <summary>
    /// 加载字体服务
    /// </summary>
    public interface IFontService
    {
        void Load(string fontString);
    }
}
