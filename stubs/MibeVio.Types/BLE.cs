// Stand-in for the business logic entity base of the administration console framework
// (MibeVio.Types, outside this repository): a plug-in is a BLE singleton that keeps a registry of
// its items by key and publishes its views, indicators and linked tasks through attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MibeVio.Types
{
    public delegate void IndicatorChangedHandler(BLEIndicator indicator);

    /// <summary>The contract the console loads a plug-in by.</summary>
    public interface IBLE
    {
        string Key { get; }
        BLEShortcut[] LinkedTasks { get; }
        BLEIndicator[] Indicators { get; }
        BLEView[] Views { get; }
        event IndicatorChangedHandler IndicatorChanged;
        void Refresh();
        void CheckAvailability();
    }

    public abstract class BLE
    {
        private readonly Dictionary<BLEItemKey, BLEItem> items = new Dictionary<BLEItemKey, BLEItem>();

        protected BLE()
        {
        }

        public string Key
        {
            get { return GetType().FullName; }
        }

        /// <summary>Shortcuts to other tasks, declared with BLEShortcut on the plug-in class.</summary>
        public BLEShortcut[] LinkedTasks
        {
            get { return (BLEShortcut[])GetType().GetCustomAttributes(typeof(BLEShortcut), true); }
        }

        /// <summary>The properties marked BLEIndicator.</summary>
        public BLEIndicator[] Indicators
        {
            get { return Marked<BLEIndicator>((a, p) => a.Property = p); }
        }

        /// <summary>The properties marked BLEView, in declaration order.</summary>
        public BLEView[] Views
        {
            get { return Marked<BLEView>((a, p) => a.Property = p); }
        }

        private T[] Marked<T>(Action<T, PropertyInfo> bind) where T : Attribute
        {
            List<T> list = new List<T>();
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                T attribute = (T)property.GetCustomAttributes(typeof(T), true).FirstOrDefault();
                if (attribute != null)
                {
                    bind(attribute, property);
                    list.Add(attribute);
                }
            }
            return list.ToArray();
        }

        /// <summary>The item registered under the key, or null.</summary>
        public BLEItem GetItem(BLEItemKey key)
        {
            BLEItem item;
            return items.TryGetValue(key, out item) ? item : null;
        }

        public bool Contains(BLEItemKey key)
        {
            return items.ContainsKey(key);
        }

        /// <summary>Registers the item under its key; a deleted item leaves the registry.</summary>
        public void Register(BLEItem item)
        {
            items[item.Key] = item;
            item.Deleted += Unregister;
        }

        private void Unregister(IBLEItem item)
        {
            BLEItem registered;
            if (items.TryGetValue(item.Key, out registered) && ReferenceEquals(registered, item))
                items.Remove(item.Key);
        }
    }
}
