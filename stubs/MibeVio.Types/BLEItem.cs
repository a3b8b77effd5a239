// Stand-in for the items of the administration console framework (MibeVio.Types, outside this
// repository): keyed items with a name, deletion and references, and collections of items that
// load themselves on first use (InitializeCollection) and tell the console what was added or
// removed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MibeVio.Types
{
    public delegate void StateChangedHandler(IBLEItem item);
    public delegate void DeletedHandler(IBLEItem item);
    public delegate void ItemAddedHandler(IBLEItem owner, IBLEItem item);
    public delegate void ItemRemovedHandler(IBLEItem owner, IBLEItem item);
    public delegate void ReferenceRemovedHandler(BLEItemReference reference);

    public interface IBLEItem
    {
        BLEItemKey Key { get; }
        BLEItemPropertyString Name { get; }
        event StateChangedHandler StateChanged;
        event DeletedHandler Deleted;
        void Delete();
        void ProcessReferenceRemoved(BLEItemReference reference);
    }

    /// <summary>The unique key of an item within its plug-in.</summary>
    public sealed class BLEItemKey
    {
        private readonly string value;

        public BLEItemKey(string value)
        {
            this.value = value ?? "";
        }

        public override bool Equals(object obj)
        {
            BLEItemKey other = obj as BLEItemKey;
            return other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>A text property of an item.</summary>
    public class BLEItemPropertyString
    {
        public BLEItemPropertyString(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public static explicit operator string(BLEItemPropertyString property)
        {
            return property == null ? null : property.Text;
        }

        /// <summary>Equal to a property or a string of the same text.</summary>
        public override bool Equals(object obj)
        {
            BLEItemPropertyString other = obj as BLEItemPropertyString;
            return string.Equals(Text, other != null ? other.Text : obj as string);
        }

        public override int GetHashCode()
        {
            return Text == null ? 0 : Text.GetHashCode();
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A link from one item to another (e.g. a database account to an NT account).</summary>
    public class BLEItemReference
    {
        public BLEItemReference(IBLEItem source, IBLEItem target)
        {
            Source = source;
            Target = target;
        }

        public IBLEItem Source { get; private set; }
        public IBLEItem Target { get; private set; }
    }

    public class BLEItem : IBLEItem
    {
        private readonly BLEItemKey key;
        private readonly List<BLEItemReference> references = new List<BLEItemReference>();

        protected BLEItem(BLEItemKey key)
        {
            this.key = key;
        }

        public BLEItemKey Key
        {
            get { return key; }
        }

        public BLEItemPropertyString Name { get; set; }

        public event StateChangedHandler StateChanged;
        public event DeletedHandler Deleted;

        public static BLEItemKey GetKey(string name)
        {
            return new BLEItemKey(name);
        }

        public static BLEItemKey GetKey(Type type, object id)
        {
            return new BLEItemKey(type.FullName + ":" + id);
        }

        public static BLEItemKey GetKey(BLEItem owner, string name)
        {
            return new BLEItemKey(owner.Key + "/" + name);
        }

        public static BLEItemKey GetKey(BLEItem owner, Type type)
        {
            return new BLEItemKey(owner.Key + "/" + type.FullName);
        }

        protected void OnStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this);
        }

        /// <summary>Tells the owners (collections, plug-in registry) the item is gone and drops its references.</summary>
        public virtual void Delete()
        {
            foreach (BLEItemReference reference in references.ToArray())
                RemoveReference(reference.Target);
            if (Deleted != null)
                Deleted(this);
        }

        public BLEItemReference[] References
        {
            get { return references.ToArray(); }
        }

        public BLEItemReference AddReference(IBLEItem target)
        {
            BLEItemReference reference = references.Find(r => ReferenceEquals(r.Target, target));
            if (reference == null)
            {
                reference = new BLEItemReference(this, target);
                references.Add(reference);
            }
            return reference;
        }

        public void RemoveReference(IBLEItem target)
        {
            BLEItemReference reference = references.Find(r => ReferenceEquals(r.Target, target));
            if (reference != null)
            {
                references.Remove(reference);
                ProcessReferenceRemoved(reference);
            }
        }

        public virtual void ProcessReferenceRemoved(BLEItemReference reference)
        {
        }

        public override string ToString()
        {
            return Name != null ? Name.Text : key.ToString();
        }
    }

    /// <summary>
    /// An item holding other items in order. The items are loaded by InitializeCollection the first
    /// time the collection is read (count, lookup, enumeration).
    /// </summary>
    public class BLEItemCollection : BLEItem, IEnumerable
    {
        private readonly List<BLEItem> items = new List<BLEItem>();
        private bool initialized;
        private bool initializing;

        public event ItemAddedHandler ItemAdded;
        public event ItemRemovedHandler ItemRemoved;

        protected BLEItemCollection(BLEItemKey key)
            : base(key)
        {
        }

        protected virtual bool InitializeCollection()
        {
            return true;
        }

        protected void CheckIsCollectionInitialized()
        {
            if (initialized || initializing)
                return;
            initializing = true;
            try
            {
                initialized = InitializeCollection();
            }
            finally
            {
                initializing = false;
            }
        }

        public int Count
        {
            get
            {
                CheckIsCollectionInitialized();
                return items.Count;
            }
        }

        public BLEItem this[int index]
        {
            get
            {
                CheckIsCollectionInitialized();
                return items[index];
            }
        }

        /// <summary>The item of that key, or null; setting replaces it (or adds it).</summary>
        public BLEItem this[BLEItemKey key]
        {
            get { return GetItem(key); }
            set
            {
                int index = items.FindIndex(i => i.Key.Equals(key));
                if (index < 0)
                {
                    AddItem(value);
                }
                else
                {
                    items[index].Deleted -= Item_Deleted;
                    items[index] = value;
                    value.Deleted += Item_Deleted;
                    OnStateChanged();
                }
            }
        }

        public BLEItem GetItem(BLEItemKey key)
        {
            CheckIsCollectionInitialized();
            return items.Find(i => i.Key.Equals(key));
        }

        public bool Contains(BLEItemKey key)
        {
            return GetItem(key) != null;
        }

        /// <summary>Adds the item unless one of its key is there already.</summary>
        public void AddItem(BLEItem item)
        {
            if (item == null || items.Exists(i => i.Key.Equals(item.Key)))
                return;
            items.Add(item);
            item.Deleted += Item_Deleted;
            if (ItemAdded != null)
                ItemAdded(this, item);
        }

        public void RemoveItem(BLEItem item)
        {
            if (item == null || !items.Remove(item))
                return;
            item.Deleted -= Item_Deleted;
            if (ItemRemoved != null)
                ItemRemoved(this, item);
        }

        /// <summary>Empties the collection (the items stay registered with the plug-in).</summary>
        public void DeleteItems()
        {
            foreach (BLEItem item in items.ToArray())
                RemoveItem(item);
        }

        /// <summary>Tells the console the collection changed so its view is redrawn.</summary>
        public void RefreshCollection()
        {
            OnStateChanged();
        }

        private void Item_Deleted(IBLEItem item)
        {
            RemoveItem((BLEItem)item);
        }

        public IEnumerator GetEnumerator()
        {
            CheckIsCollectionInitialized();
            return items.ToArray().GetEnumerator();
        }
    }

    /// <summary>The console's log view: the entries a log4net appender of the named logger keeps.</summary>
    public class BLEItemLog : BLEItem
    {
        private BLEItemLog(BLEItemKey key, string logger, string appender)
            : base(key)
        {
            Logger = logger;
            Appender = appender;
            Name = new BLEItemPropertyString(appender);
        }

        private static readonly Dictionary<BLEItemKey, BLEItemLog> logs = new Dictionary<BLEItemKey, BLEItemLog>();

        public static BLEItemLog GetInstance(string logger, string appender)
        {
            BLEItemKey key = GetKey(typeof(BLEItemLog), logger + "/" + appender);
            BLEItemLog log;
            if (!logs.TryGetValue(key, out log))
                logs[key] = log = new BLEItemLog(key, logger, appender);
            return log;
        }

        public string Logger { get; private set; }
        public string Appender { get; private set; }
    }
}
