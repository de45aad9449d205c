// Stand-in for Crestron's SIMPL+ function library (Crestron.Logos.SplusLibrary) on a control
// processor: the functions the Ordering System's modules call, with SIMPL+'s 1-based positions.
using System;
using System.Text.RegularExpressions;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int value) { return value != 0; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }

        public static int Length(CrestronString text) { return text.ToString().Length; }

        // The position of match in text, or 0.
        public static int Find(string match, CrestronString text) { return text.ToString().IndexOf(match, StringComparison.Ordinal) + 1; }

        // Cuts text up to and including the delimiter, and returns the cut part ("" when it is not found).
        public static string Remove(string delimiter, CrestronString text)
        {
            int position = Find(delimiter, text);
            return position == 0 ? "" : Remove(position - 1 + delimiter.Length, text);
        }

        // Cuts the first count characters of text, and returns them.
        public static string Remove(int count, CrestronString text)
        {
            string all = text.ToString();
            count = Math.Max(0, Math.Min(count, all.Length));
            text.UpdateValue(all.Substring(count));
            return all.Substring(0, count);
        }

        public static string Left(CrestronString text, int count)
        {
            string all = text.ToString();
            return all.Substring(0, Math.Max(0, Math.Min(count, all.Length)));
        }

        public static string Right(CrestronString text, int count)
        {
            string all = text.ToString();
            return all.Substring(all.Length - Math.Max(0, Math.Min(count, all.Length)));
        }

        // The first number in text, or 0.
        public static int Atoi(CrestronString text)
        {
            Match number = Regex.Match(text.ToString(), "[0-9]+");
            return number.Success ? int.Parse(number.Value) : 0;
        }

        public static string ItoA(int value) { return value.ToString(); }

        public static void Pulse(int time, DigitalOutput output)
        {
            output.Value = 1;
            output.Value = 0;
        }

        public static void ClearBuffer(BufferInput buffer) { buffer.UpdateValue(""); }

        public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.ArrayIndex; }
    }
}
