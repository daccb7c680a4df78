// Stand-in for Prism's MEF service locator adapter, written for this build.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using CommonServiceLocator;

namespace Prism.Mef
{
    /// <summary>Resolves ServiceLocator requests from a MEF container, by type or by contract name.</summary>
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer _container;

        public MefServiceLocatorAdapter(CompositionContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            var export = _container.GetExports(serviceType, null, key).FirstOrDefault();
            if (export == null)
            {
                throw new ActivationException($"Nothing is exported as {key ?? serviceType.FullName}.");
            }
            return export.Value;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.GetExports(serviceType, null, null).Select(e => e.Value).ToList();
        }
    }
}
