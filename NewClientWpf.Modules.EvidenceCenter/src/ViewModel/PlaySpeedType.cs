/*
 * Three playback speed choices take their default values, Slow 0, Normal 1 and Fast 2, so
 * default(PlaySpeedType) is Slow.
 */
using System.Windows;
using System.Security.Cryptography;
using System.Windows.Threading;
using Prism.Commands;
using NewClientWpf.Model;

using NewClientWpf.Controls;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using NewClientWpf.Modules.EvidenceCenter.Model;

namespace NewClientWpf.Modules.EvidenceCenter.ViewModel
{
    enum PlaySpeedType
    {
        Slow,
        Normal,
        Fast
    }
}
