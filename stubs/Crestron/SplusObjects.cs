// Stand-in for Crestron's SIMPL+ runtime (Crestron.Logos.SplusObjects) on a control processor.
// It holds what the Ordering System's modules call, and what the SIMPL program that hosts them
// needs: join an output to an input, set an input, and see each output as it is written.
// Signals run on the caller's thread: a write reaches every joined input at once, so inputs
// change in the order their outputs were written.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Crestron.Logos.SplusObjects
{
    /// <summary>
    /// Outputs keep a list of joined inputs: a write stores the value, passes it as text to any
    /// Written subscriber, then calls Receive on each joined input in the order they were joined.
    /// Receive stores the value and runs the input's handler list with a SignalEventArgs whose
    /// 1-based index is join minus arrayBase plus one, so an input made without a base always
    /// reports 1; a digital input runs its handlers only when it rises from 0. Strings cut any
    /// value to their maximum length, and a BufferInput appends each arrival to what it already
    /// holds. InOutArray allocates one slot more than its size and leaves slot 0 out of
    /// enumeration.
    /// </summary>
    public enum CrestronStringEncoding { eEncodingASCII, eEncodingANSI }

    public abstract class SplusObject
    {
        protected readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected readonly Dictionary<uint, StringParameter> m_ParameterList = new Dictionary<uint, StringParameter>();

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding) { }

        public SplusStructureBase NVRAM { get; protected set; }

        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();
        public abstract object FunctionMain(object obj);

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        // An exception ends the event that raised it; the program goes on.
        protected void ObjectCatchHandler(Exception e) { Console.WriteLine("SIMPL+ exception: " + e); }
        protected void ObjectFinallyHandler() { }
        protected void ObjectFinallyHandler(SignalEventArgs args) { }

        protected void Trace(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class SignalEventArgs : EventArgs
    {
        public SignalEventArgs(int arrayIndex) { ArrayIndex = arrayIndex; }

        // The 1-based place, in its array, of the input that changed.
        public int ArrayIndex { get; }
    }

    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool isAsync) { this.handler = handler; }

        internal static void Raise(List<InputChangeHandlerWrapper> handlers, int arrayIndex)
        {
            SignalEventArgs args = new SignalEventArgs(arrayIndex);
            foreach (InputChangeHandlerWrapper wrapper in handlers)
                wrapper.handler(args);
        }
    }

    public class CrestronString
    {
        private readonly int maxLength;
        private string value = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner) { this.maxLength = maxLength; }

        public void UpdateValue(string newValue)
        {
            value = newValue.Length > maxLength ? newValue.Substring(0, maxLength) : newValue;
        }

        public void UpdateValue(CrestronString newValue) { UpdateValue(newValue.ToString()); }

        public override string ToString() { return value; }
        public override bool Equals(object obj) { return obj is CrestronString && ((CrestronString)obj).value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }

        public static bool operator ==(CrestronString a, CrestronString b) { return Equals(a, b); }
        public static bool operator !=(CrestronString a, CrestronString b) { return !Equals(a, b); }
        public static string operator +(CrestronString a, CrestronString b) { return a.value + b.value; }
    }

    public class DigitalInput
    {
        private ushort value;

        public DigitalInput(uint join, SplusObject owner) { }

        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();

        // A push is a rise from 0 to 1.
        public void Receive(ushort newValue)
        {
            bool pushed = value == 0 && newValue != 0;
            value = newValue;
            if (pushed) InputChangeHandlerWrapper.Raise(OnDigitalPush, 1);
        }
    }

    public class AnalogInput
    {
        private readonly int arrayIndex;
        private ushort value;

        public AnalogInput(uint join, SplusObject owner) : this(join, join, owner) { }
        public AnalogInput(uint join, uint arrayBase, SplusObject owner) { arrayIndex = (int)(join - arrayBase) + 1; }

        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        public ushort UshortValue { get { return value; } }
        public short ShortValue { get { return (short)value; } }
        public int IntValue { get { return value; } }

        public void Receive(ushort newValue)
        {
            value = newValue;
            InputChangeHandlerWrapper.Raise(OnAnalogChange, arrayIndex);
        }
    }

    public class StringInput : CrestronString
    {
        private readonly int arrayIndex;

        public StringInput(uint join, int maxLength, SplusObject owner) : this(join, join, maxLength, owner) { }

        public StringInput(uint join, uint arrayBase, int maxLength, SplusObject owner)
            : base(CrestronStringEncoding.eEncodingASCII, maxLength, owner)
        {
            arrayIndex = (int)(join - arrayBase) + 1;
        }

        public List<InputChangeHandlerWrapper> OnSerialChange { get; } = new List<InputChangeHandlerWrapper>();

        public virtual void Receive(string newValue)
        {
            UpdateValue(newValue);
            InputChangeHandlerWrapper.Raise(OnSerialChange, arrayIndex);
        }
    }

    // Keeps what arrives after what it holds, until the module clears it.
    public class BufferInput : StringInput
    {
        public BufferInput(uint join, int maxLength, SplusObject owner) : base(join, maxLength, owner) { }

        public override void Receive(string newValue) { base.Receive(ToString() + newValue); }
    }

    public class StringParameter
    {
        public StringParameter(uint join, SplusObject owner) { }

        // Set by the host before FunctionMain.
        public string Value { get; set; } = "";

        public override string ToString() { return Value; }
    }

    // What every output shares: the host sees each write, then each joined input receives it.
    public abstract class SignalOutput
    {
        public event Action<string> Written;

        public abstract void Join(object input);

        protected void Announce(string shown)
        {
            if (Written != null) Written(shown);
        }
    }

    public abstract class SignalOutput<TInput> : SignalOutput
    {
        private readonly List<TInput> joined = new List<TInput>();

        public override void Join(object input) { joined.Add((TInput)input); }

        protected void Send(string shown, Action<TInput> deliver)
        {
            Announce(shown);
            foreach (TInput input in joined)
                deliver(input);
        }
    }

    public class DigitalOutput : SignalOutput<DigitalInput>
    {
        private ushort value;

        public DigitalOutput(uint join, SplusObject owner) { }

        public ushort Value
        {
            get { return value; }
            set { this.value = value; Send(value.ToString(), input => input.Receive(value)); }
        }
    }

    public class AnalogOutput : SignalOutput<AnalogInput>
    {
        private ushort value;

        public AnalogOutput(uint join, SplusObject owner) { }

        public ushort Value
        {
            get { return value; }
            set { this.value = value; Send(value.ToString(), input => input.Receive(value)); }
        }
    }

    // Every write goes on to the joined inputs, even of the value it already has.
    public class StringOutput : SignalOutput<StringInput>
    {
        private string value = "";

        public StringOutput(uint join, SplusObject owner) { }

        public void UpdateValue(string newValue)
        {
            value = newValue;
            Send(newValue, input => input.Receive(newValue));
        }

        public void UpdateValue(CrestronString newValue) { UpdateValue(newValue.ToString()); }

        public override string ToString() { return value; }
    }

    // A 1-based array of signals, indexed as the modules do.
    public class InOutArray<T> : IEnumerable<T>
    {
        private readonly T[] items;

        public InOutArray(int size, SplusObject owner) { items = new T[size + 1]; }

        public T this[int index] { get { return items[index]; } set { items[index] = value; } }
        public T this[uint index] { get { return items[index]; } set { items[index] = value; } }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 1; i < items.Length; i++)
                yield return items[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) : this(owner, false) { }
        public SplusStructureBase(SplusObject owner, bool isVolatile) { Owner = owner; }

        public SplusObject Owner { get; }

        // The stand-in keeps no non-volatile memory, so there is nothing to register.
        public void PopulateCustomAttributeList(bool isTopLevel) { }
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool isStructure, bool isNonVolatile) { }
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner) { }

        public bool ResolveHostName { get; set; }
    }
}
