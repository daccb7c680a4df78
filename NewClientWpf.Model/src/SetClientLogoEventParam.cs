/*
 * Event payload with an integer logo layout and a logo file path.
 */
namespace NewClientWpf.Model
{
    public class SetClientLogoEventParam
    {
        public int LogoLayout { get; set; }

        public string LogoPath { get; set; }

    }
}
