/*
 * Checkable parameter entry built on BaseDialogViewModel. It carries an id, name, description,
 * resource key, value, value description and unit, plus a callback that runs whenever IsChecked is
 * assigned.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Model
{
    public class SpecificParamModel : BaseDialogViewModel
    {
        /// <summary>
        /// A public field, so any holder can replace or clear the callback outright.
        /// </summary>
        public Action OnChecked;

        /// <summary>
        /// A public field: writing it directly skips both Set and the OnChecked callback.
        /// </summary>
        public bool _IsChecked = false;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                base.Set(() => this.IsChecked, ref this._IsChecked, value);
                // Runs on every assignment, after Set, whether or not the value changed. With no
                // handler attached, the null-conditional call does nothing.
                OnChecked?.Invoke();
            }
        }

        int _Id;
        public int Id { get { return _Id; } set { base.Set(() => this.Id, ref this._Id, value); } }

        string _Name;
        public string Name { get { return _Name; } set { base.Set(() => this.Name, ref this._Name, value); } }

        string _NameDes;
        public string NameDes { get { return _NameDes; } set { base.Set(() => this.NameDes, ref this._NameDes, value); } }

        string _ResourceKey;
        public string ResourceKey { get { return _ResourceKey; } set { base.Set(() => this.ResourceKey, ref this._ResourceKey, value); } }

        string _Value;
        public string Value { get { return _Value; } set { Set(() => this.Value, ref this._Value, value); } }

        string _ValueDes;
        public string ValueDes { get { return _ValueDes; } set { Set(() => this.ValueDes, ref this._ValueDes, value); } }

        string _UnitDes;
        public string UnitDes { get { return _UnitDes; } set { Set(() => this.UnitDes, ref this._UnitDes, value); } }

    }
}
