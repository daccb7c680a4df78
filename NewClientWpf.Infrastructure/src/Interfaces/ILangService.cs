/*
 * Contract for loading a language by key, reporting success as a bool.
 */
namespace NewClientWpf.Infrastructure.Interfaces
{
    /// <summary>
    /// 加载语言服务
    /// </summary>
    public interface ILangService
    {
        bool Load(string languageKey);
    }
}
