// Example host: does the administration console's part for the MibeVio plug-ins. It loads each
// plug-in as the console does (its BLE singleton, availability check, views), lists the items of
// each view and runs one action the way the console offers it (action attribute, condition).
//   MibeVioHost [workgroup to add]
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Types;

namespace MibeVioHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string newWorkgroup = args.Length > 0 ? args[0] : "WKGRP2";

            BLEDatabase database = BLEDatabase.GetInstance();
            // The console's "DBA mode" switch: workgroup creation is offered only in it.
            database.isDBAdminMode = true;
            if (Load(database))
            {
                RunAction(database.DataLinksGroups, BLEItemDataLinksGroups.ActionDatabaseAddDataLinksGroup, newWorkgroup);
                Console.WriteLine("After the action:");
                List(database.DataLinksGroups, "  ");
            }

            Load(BLEFMTAPI.GetInstance());
            return 0;
        }

        /// <summary>Checks the plug-in is available, then lists the items of each of its views.</summary>
        private static bool Load(IBLE ble)
        {
            Console.WriteLine("Plug-in " + ble.Key);
            try
            {
                ble.CheckAvailability();
            }
            catch (Exception e)
            {
                Console.WriteLine("  not available: " + e.Message);
                return false;
            }
            foreach (BLEView view in ble.Views)
            {
                Console.WriteLine("  view " + view.Name);
                List(view.Open(ble), "    ");
            }
            return true;
        }

        /// <summary>Items of a collection, with the data links of each workgroup.</summary>
        private static void List(object item, string indent)
        {
            IEnumerable items = item as IEnumerable;
            if (items == null)
                return;
            foreach (BLEItem child in items)
            {
                BLEItemDataLink link = child as BLEItemDataLink;
                Console.WriteLine(indent + child.Name + (link != null ? " (" + link.Provider.Name + ", " + link.DataSource + ", " + link.InitialCatalog + ")" : ""));
                BLEItemDataLinksGroup group = child as BLEItemDataLinksGroup;
                if (group != null)
                    List(group.DataLinks, indent + "  ");
            }
        }

        /// <summary>Runs the item's action of that name if its condition allows it, as the console's action menu does.</summary>
        private static void RunAction(IBLEItem item, string action, params object[] args)
        {
            MethodInfo method = item.GetType().GetMethods().First(m => m.GetCustomAttributes(typeof(BLEAction), true).Cast<BLEAction>().Any(a => a.Name == action));
            BLEAction attribute = (BLEAction)method.GetCustomAttributes(typeof(BLEAction), true)[0];
            if (!attribute.IsAllowed(item))
            {
                Console.WriteLine("Action " + action + " is not allowed");
                return;
            }
            try
            {
                Console.WriteLine("Action " + action + "(" + string.Join(", ", args) + ") gives " + method.Invoke(item, args));
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Action " + action + " failed: " + e.InnerException.Message);
            }
        }
    }
}
