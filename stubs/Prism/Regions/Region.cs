// Stand-in for Prism's region, written for this build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Prism.Regions
{
    public interface IRegion
    {
        void Add(object view);

        void Add(object view, string viewName);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        /// <summary>The view added under that name, or null.</summary>
        object GetView(string viewName);
    }

    /// <summary>
    /// A region shown by one ContentControl: it holds its views by name, at most one of them is
    /// active and that one is the host's content. A view added while none is active becomes active.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ContentControl _host;
        private readonly List<KeyValuePair<object, string>> _views = new List<KeyValuePair<object, string>>();
        private object _activeView;

        public Region(ContentControl host)
        {
            _host = host;
        }

        public void Add(object view)
        {
            Add(view, null);
        }

        public void Add(object view, string viewName)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (_views.Any(v => v.Key == view))
            {
                throw new InvalidOperationException("The view is already in this region.");
            }
            if (viewName != null && GetView(viewName) != null)
            {
                throw new InvalidOperationException($"A view named '{viewName}' is already in this region.");
            }
            _views.Add(new KeyValuePair<object, string>(view, viewName));
            if (_activeView == null)
            {
                Activate(view);
            }
        }

        public void Remove(object view)
        {
            if (_views.RemoveAll(v => v.Key == view) == 0)
            {
                throw new ArgumentException("The view is not in this region.", nameof(view));
            }
            if (_activeView == view)
            {
                SetActive(null);
            }
        }

        public void Activate(object view)
        {
            if (_views.All(v => v.Key != view))
            {
                throw new ArgumentException("The view is not in this region.", nameof(view));
            }
            SetActive(view);
        }

        public void Deactivate(object view)
        {
            if (_activeView == view)
            {
                SetActive(null);
            }
        }

        public object GetView(string viewName)
        {
            return _views.FirstOrDefault(v => v.Value != null && v.Value == viewName).Key;
        }

        private void SetActive(object view)
        {
            _activeView = view;
            _host.Content = view;
        }
    }
}
