using System;
using System.Collections.Generic;
using System.IO;
using Crestron.Logos.SplusObjects;
using Xunit;

// The engines keep the rooms and the menu in static lists: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's room-service system, started on the shipped data, with every output it prints.
public class RoomService
{
    public readonly List<string> Printed = new List<string>();
    public readonly RoomServiceSystem System;

    public RoomService(params string[] parameters)
    {
        // Every output write reaches Printed as "instance.OUTPUT = value".
        System = new RoomServiceSystem(Printed.Add);
        System.SetParameter("rooms.DATA_FILE_PATH=" + DataFile("rooms.csv"));
        System.SetParameter("menu.DATA_FILE_PATH=" + DataFile("menu.csv"));
        System.SetParameter("menu.BASE_FOLDER_URL=http://localhost/menu/");
        // These come after the defaults, so a test's value replaces a shipped one.
        foreach (string parameter in parameters)
            System.SetParameter(parameter);
        // Start comes last, because the modules read their parameters as they start.
        System.Start();
    }

    public static string DataFile(string name) { return Path.Combine(AppContext.BaseDirectory, "data", name); }

    public RoomService Enter(params string[] lines)
    {
        // Printed holds only the writes caused by these lines.
        Printed.Clear();
        foreach (string line in lines)
            System.SetInput(line);
        return this;
    }

    // The value an output holds now, as "instance.OUTPUT" or "instance.OUTPUT[i]" names it.
    public string Output(string name)
    {
        object output = System.Find(name);
        if (output is AnalogOutput) return ((AnalogOutput)output).Value.ToString();
        if (output is DigitalOutput) return ((DigitalOutput)output).Value.ToString();
        // String outputs give their value through ToString.
        return output.ToString();
    }

    // A panel order of items 1 (two) and 3 (one) from the first room.
    public RoomService PlaceOrder()
    {
        return Enter("encoder ID_STRING 1", "encoder QUANTITY 2", "encoder CREATE", "builder ADD_ITEM",
                     "encoder ID_STRING 3", "encoder QUANTITY 1", "encoder CREATE", "builder ADD_ITEM",
                     "builder CREATE_ORDER");
    }
}
