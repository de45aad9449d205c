// Stands in for the SIMPL program on the control processor: it creates the Ordering System's
// modules as one room-service system, sets their parameters, joins their signals and runs them.
// Arguments set parameters (instance.PARAMETER=value); each line of standard input sets one
// input (instance INPUT value, or instance INPUT[i] value); every output prints as it is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_ORDERING_SYSTEM_MENU_ITEM_MANAGER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_MENU_MANAGER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ORDER_BUILDER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ORDER_DATA_DECODER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ORDER_ITEM_DATA_DECODER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ORDER_ITEM_DATA_ENCODER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ORDERS_MANAGER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ROOM_DATA_FORWARDER_PROCESSOR_V1_0;
using UserModule_ORDERING_SYSTEM_ROOMS_MANAGER_PROCESSOR_V1_0;

public static class Program
{
    /// <summary>
    /// Applies every argument as a parameter before Start runs each module's FunctionMain, then
    /// feeds each non-blank line of standard input to SetInput until end of input.
    /// </summary>
    public static void Main(string[] args)
    {
        RoomServiceSystem system = new RoomServiceSystem(Console.WriteLine);
        foreach (string parameter in args)
            system.SetParameter(parameter);
        system.Start();

        string line;
        // ReadLine returns null at end of input, which ends the loop; lines of only whitespace are
        // skipped.
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) system.SetInput(line);
    }
}

/// <summary>
/// Holds the module instances by instance name and joins their signal fields, found by reflection,
/// into one system.
/// </summary>
public class RoomServiceSystem
{
    /// <summary>
    /// The number of order decoders, and of entries joined in each per-order signal array; array
    /// signals are addressed 1 to 30.
    /// </summary>
    private const int OrderSlots = 30;
    private const CrestronStringEncoding Encoding = CrestronStringEncoding.eEncodingASCII;

    public readonly Dictionary<string, SplusObject> Modules = new Dictionary<string, SplusObject>();

    /// <summary>
    /// Creates every module first, then initializes and watches each, and joins signals last. Ids
    /// come from Add in creation order: rooms gets "1", itemdecoder "6", decoder1 to decoder30 get
    /// "8" to "37", and forwarder "38".
    /// </summary>
    public RoomServiceSystem(Action<string> print)
    {
        Add("rooms", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ROOMS_MANAGER_PROCESSOR_V1_0(name, id, Encoding));
        Add("menu", (name, id) => new UserModuleClass_ORDERING_SYSTEM_MENU_MANAGER_PROCESSOR_V1_0(name, id, Encoding));
        Add("item", (name, id) => new UserModuleClass_ORDERING_SYSTEM_MENU_ITEM_MANAGER_PROCESSOR_V1_0(name, id, Encoding));
        Add("encoder", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_ENCODER_PROCESSOR_V1_0(name, id, Encoding));
        Add("builder", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ORDER_BUILDER_PROCESSOR_V1_0(name, id, Encoding));
        Add("itemdecoder", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_DECODER_PROCESSOR_V1_0(name, id, Encoding));
        Add("manager", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ORDERS_MANAGER_PROCESSOR_V1_0(name, id, Encoding));
        for (int i = 1; i <= OrderSlots; i++)
            Add("decoder" + i, (name, id) => new UserModuleClass_ORDERING_SYSTEM_ORDER_DATA_DECODER_PROCESSOR_V1_0(name, id, Encoding));
        Add("forwarder", (name, id) => new UserModuleClass_ORDERING_SYSTEM_ROOM_DATA_FORWARDER_PROCESSOR_V1_0(name, id, Encoding));

        foreach (KeyValuePair<string, SplusObject> module in Modules)
        {
            module.Value.LogosSplusInitialize();
            module.Value.LogosSimplSharpInitialize();
            // Outputs are watched before Start, so values written while modules start are printed
            // too.
            WatchOutputs(module.Key, module.Value, print);
        }

        // The touch panel is the first room's.
        Join("rooms.ALL_ROOMS_ID[1]", "builder.ROOM_ID");
        // Item data flows from the encoder to the builder, whose target item goes to the item
        // decoder, whose id string drives the menu item search.
        Join("encoder.DATA_STRING", "builder.ITEM_DATA_STRING");
        Join("builder.TARGET_ITEM_DATA_STRING", "itemdecoder.DATA_STRING");
        Join("itemdecoder.ID_STRING", "item.SEARCH_ITEM_ID");
        Join("builder.ORDER_DATA_STRING", "manager.ORDER_DATA_STRING");
        // For each slot i, room i, manager order string i and decoder i's id, status and room all
        // land at index i of the forwarder's lists, so one index describes one order throughout.
        for (int i = 1; i <= OrderSlots; i++)
        {
            Join("rooms.ALL_ROOMS_ID[" + i + "]", "forwarder.ROOM_ID_LIST[" + i + "]");
            Join("manager.ORDERS_DATA_STRING[" + i + "]", "decoder" + i + ".ORDER_DATA_STRING");
            Join("decoder" + i + ".ORDER_ID", "forwarder.ORDER_ID_LIST[" + i + "]");
            Join("decoder" + i + ".ORDER_STATUS", "forwarder.ORDER_STATUS_LIST[" + i + "]");
            Join("decoder" + i + ".ROOM_ID", "forwarder.ORDER_ROOM_ID_LIST[" + i + "]");
        }
        // The forwarder's first-room entries return to the builder, matching the first room whose
        // id the builder receives.
        Join("forwarder.ROOM_ORDER_STATUS_LIST[1]", "builder.ORDER_STATUS_FROM_MANAGER");
        Join("forwarder.ROOM_ORDER_ID_LIST[1]", "builder.ORDER_ID");
    }

    // The module's own signal field: NAME, or NAME[i] in an array of signals.
    public static object Signal(SplusObject module, string name)
    {
        // "ALL_ROOMS_ID[3]" loses its trailing ']' and splits into "ALL_ROOMS_ID" and "3"; a plain
        // name gives one part.
        string[] parts = name.TrimEnd(']').Split('[');
        FieldInfo field = module.GetType().GetField(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (field == null) throw new ArgumentException("no signal " + parts[0]);
        object signal = field.GetValue(module);
        // Indexes are 1-based, so [3] reads ElementAt(2); a non-numeric index makes int.Parse
        // throw.
        return parts.Length == 1 ? signal : ((IEnumerable)signal).Cast<object>().ElementAt(int.Parse(parts[1]) - 1);
    }

    // "instance.PARAMETER=value"
    public void SetParameter(string setting)
    {
        // Splits at the first '=', so "menu.NAME=a=b" sets menu.NAME to "a=b". The target must be
        // a StringParameter, or the cast throws.
        int equals = setting.IndexOf('=');
        ((StringParameter)Find(setting.Substring(0, equals))).Value = setting.Substring(equals + 1);
    }

    // The Rooms and Menu Managers start first, so that the others find their data.
    public void Start()
    {
        // rooms and menu sort as 0 and all others as 1; OrderBy is stable, so the rest keep their
        // enumeration order.
        foreach (SplusObject module in Modules.OrderBy(module => module.Key == "rooms" || module.Key == "menu" ? 0 : 1).Select(module => module.Value))
            module.FunctionMain(null);
    }

    // "instance INPUT value": a digital input with no value is pressed, an analog input takes a
    // number, a string input takes the rest of the line, where \n stands for a line feed.
    public void SetInput(string line)
    {
        // At most three parts, so a string value keeps its spaces: "builder ITEM_DATA_STRING a b"
        // gives the value "a b".
        string[] words = line.Trim().Split(new[] { ' ' }, 3);
        try
        {
            object input = Signal(Modules[words[0]], words[1]);
            string value = words.Length > 2 ? words[2] : "";
            // A digital input given no value is pulsed: 1, then 0.
            if (input is DigitalInput && value.Length == 0)
            {
                ((DigitalInput)input).Receive(1);
                ((DigitalInput)input).Receive(0);
            }
            else if (input is DigitalInput) ((DigitalInput)input).Receive(ushort.Parse(value));
            else if (input is AnalogInput) ((AnalogInput)input).Receive(ushort.Parse(value));
            else ((StringInput)input).Receive(value.Replace("\\n", "\n"));
        }
        catch (Exception e)
        {
            // Any failure, such as an unknown instance or signal, a bad number or a wrong input
            // type, is reported and reading continues.
            Console.WriteLine("Not an input line (instance INPUT value): " + line + " (" + e.Message + ")");
        }
    }

    private void Add(string instance, Func<string, string, SplusObject> create)
    {
        // The id is the count before adding plus one, as text. A duplicate instance name makes
        // Dictionary.Add throw after the module is already created.
        Modules.Add(instance, create(instance, (Modules.Count + 1).ToString()));
    }

    // A signal named "instance.NAME" or "instance.NAME[i]".
    public object Find(string qualifiedName)
    {
        // The instance name ends at the first dot; the rest is the signal name, with an optional
        // [i].
        int dot = qualifiedName.IndexOf('.');
        return Signal(Modules[qualifiedName.Substring(0, dot)], qualifiedName.Substring(dot + 1));
    }

    /// <summary>
    /// The output side must be a SignalOutput; the input is passed as whatever Find returns.
    /// </summary>
    private void Join(string output, string input) { ((SignalOutput)Find(output)).Join(Find(input)); }

    private static void WatchOutputs(string instance, SplusObject module, Action<string> print)
    {
        // Only non-public instance fields are scanned here, while Signal also finds public ones.
        // Array elements are named with 1-based indexes, matching the input syntax.
        foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            object signal = field.GetValue(module);
            if (signal is SignalOutput)
                Watch((SignalOutput)signal, instance + "." + field.Name, print);
            else if (signal is IEnumerable)
            {
                int index = 0;
                foreach (object element in (IEnumerable)signal)
                {
                    index++;
                    if (element is SignalOutput) Watch((SignalOutput)element, instance + "." + field.Name + "[" + index + "]", print);
                }
            }
        }
    }

    private static void Watch(SignalOutput output, string name, Action<string> print)
    {
        // Line feeds print as \n, so each written value stays on one line.
        output.Written += value => print(name + " = " + value.Replace("\n", "\\n"));
    }
}
