// Stand-in for the attributes of the administration console framework (MibeVio.Types, outside
// this repository) by which a plug-in declares its views, indicators, actions, linked tasks and the
// permissions the console checks before showing a view or running an action.
using System;
using System.Reflection;

namespace MibeVio.Types
{
    /// <summary>A view of the plug-in: the item collection its property returns.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BLEView : Attribute
    {
        public BLEView(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The plug-in property the view opens (set when read from IBLE.Views).</summary>
        public PropertyInfo Property { get; internal set; }

        /// <summary>The item the view shows for that plug-in.</summary>
        public object Open(IBLE ble)
        {
            return Property.GetValue(ble, null);
        }
    }

    /// <summary>An indicator of the plug-in (a count the console shows); also the argument of IndicatorChanged.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BLEIndicator : Attribute
    {
        public BLEIndicator(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public PropertyInfo Property { get; internal set; }

        public object Read(IBLE ble)
        {
            return Property.GetValue(ble, null);
        }
    }

    /// <summary>A shortcut to another console task.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BLEShortcut : Attribute
    {
        public BLEShortcut(string task)
        {
            Task = task;
        }

        public string Task { get; private set; }
    }

    /// <summary>Condition the console checks before it offers an action on an item.</summary>
    public interface IBLEActionCondition
    {
        bool Check(IBLEItem item);
    }

    /// <summary>An action on an item, optionally offered only while its condition holds.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BLEAction : Attribute
    {
        public BLEAction(string name)
        {
            Name = name;
        }

        public BLEAction(string name, Type condition)
            : this(name)
        {
            Condition = condition;
        }

        public string Name { get; private set; }

        /// <summary>A type implementing IBLEActionCondition, or null.</summary>
        public Type Condition { get; private set; }

        public bool IsAllowed(IBLEItem item)
        {
            return Condition == null || ((IBLEActionCondition)Activator.CreateInstance(Condition)).Check(item);
        }
    }

    /// <summary>The view or action needs the signed-in user's UM function right of that code.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class UMAPIPermissionAttribute : Attribute
    {
        public UMAPIPermissionAttribute(int functionCode)
        {
            FunctionCode = functionCode;
        }

        public int FunctionCode { get; private set; }
    }

    /// <summary>The view or action needs the signed-in user's access to the XDLO data-link server.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class XDLOPermissionAttribute : Attribute
    {
    }
}
