/*
 * Contract for an object that can report whether its data has changed.
 */
namespace NewClientWpf.Modules.Device.Interface {
    public interface IDataChanged {
        bool IsDataChanged();
    }
}
