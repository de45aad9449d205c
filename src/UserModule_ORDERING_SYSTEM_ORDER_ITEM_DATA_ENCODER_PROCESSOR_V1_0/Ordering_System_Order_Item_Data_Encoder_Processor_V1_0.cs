using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_ORDERING_SYSTEM_ORDER_ITEM_DATA_ENCODER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_ENCODER_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        
        private const uint CREATE__DigitalInput__ = 0u;
        /// <summary>
        /// Analog and serial inputs share one numbering, so QUANTITY and ID_STRING need distinct
        /// indices. Digital inputs and string outputs are numbered separately, so index 0 can
        /// repeat across kinds.
        /// </summary>
        private const uint QUANTITY__AnalogSerialInput__ = 0u;
        private const uint ID_STRING__AnalogSerialInput__ = 1u;
        private const uint DATA_STRING__AnalogSerialOutput__ = 0u;
        DigitalInput CREATE;
        AnalogInput QUANTITY;
        StringInput ID_STRING;
        StringOutput DATA_STRING;
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) { }
            
        }
        
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( ); }
            return __obj__;
            }
            
        object CREATE_OnPush_0 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                
                __context__.SourceCodeLine = 164;
                // Only a non-empty ID produces an item record. An empty ID clears the output, so
                // downstream logic sees "" rather than a record with no ID.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( ID_STRING ) > 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 164;
                    // The record is "ID:quantity" with the quantity in decimal. For example, ID
                    // "A12" with QUANTITY 3 gives "A12:3". Casting the ushort to int keeps values
                    // above 32767 from going negative, so the range is 0 to 65535.
                    DATA_STRING  .UpdateValue ( ID_STRING + ":" + Functions.ItoA (  (int) ( QUANTITY  .UshortValue ) )  ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 165;
                    DATA_STRING  .UpdateValue ( ""  ) ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            // The handler returns this object whether or not the catch handler ran.
            return this;
            
        }
        
    
        public int IsNull( object obj )
        {
            // Returns 1 for null and 0 otherwise, the integer truth form S+ expects.
            return (obj == null) ? 1 : 0;
        }
        
        
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            CREATE = new Crestron.Logos.SplusObjects.DigitalInput( CREATE__DigitalInput__, this );
            m_DigitalInputList.Add( CREATE__DigitalInput__, CREATE );
            
            QUANTITY = new Crestron.Logos.SplusObjects.AnalogInput( QUANTITY__AnalogSerialInput__, this );
            m_AnalogInputList.Add( QUANTITY__AnalogSerialInput__, QUANTITY );
            
            // ID_STRING holds at most 10 characters, which caps the ID part of each record.
            ID_STRING = new Crestron.Logos.SplusObjects.StringInput( ID_STRING__AnalogSerialInput__, 10, this );
            m_StringInputList.Add( ID_STRING__AnalogSerialInput__, ID_STRING );
            
            DATA_STRING = new Crestron.Logos.SplusObjects.StringOutput( DATA_STRING__AnalogSerialOutput__, this );
            m_StringOutputList.Add( DATA_STRING__AnalogSerialOutput__, DATA_STRING );
            
            
            // The record is built only on the rising edge of CREATE. Changing QUANTITY or
            // ID_STRING alone never updates DATA_STRING.
            CREATE.OnDigitalPush.Add( new InputChangeHandlerWrapper( CREATE_OnPush_0, false ) );
            
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            // NVRAM is assigned only after its attribute list has been populated.
            NVRAM = _SplusNVRAM;
            
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
            
        }
        
        public UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_ENCODER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        /// <summary>
        /// These wrappers turn the base bool results into 1 or 0, so S+ style code can test them as
        /// integers.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            /// <summary>
            /// Wrapper to protect from event being abandoned.
            /// </summary>
            public new void Close()
            {
                base.Close();
            }
            /// <summary>
            /// Should reset the event to unsignalled. 
            /// </summary>
            public new int  Reset ()
            {
                if( !base.Reset() )
                    return 0; 
                return 1;
            }
            /// <summary>
            /// This should set the event to signalled state. 
            /// </summary>
            public new int  Set()
            {
                if( !base.Set() )
                    return 0;
                return 1;
            }
            /// <summary>
            /// Waits the specified amount of time for the event to become signalled.  
            /// If timeOutInMs is 0, wait forever.  
            /// </summary>
            /// <param name="timeOutInMs"> timeout in ms or 0 to wait forever </param>
            /// <returns> true if event has been set and false if the timout has expired </returns>
            public new int  Wait(int timeOutInMs)
            {
                if( !base.Wait( timeOutInMs ) )
                    return 0;
                return 1;
            }
        }
        
        public class __CMutex__ : CMutex
        {
            /// <summary>
            /// Wrapper to protect from mutex being abandoned.
            /// </summary>
            public new void Close()
            {
                base.Close();
            }
            /// <summary>
            /// Releases a previously acquired mutex. 
            /// </summary>
            public new void  ReleaseMutex()
            {

                base.ReleaseMutex();

            }
            /// <summary>
            /// Acquires the mutex, waiting if it has already been acquired. 
            /// If a thread acquires the mutex, it must call ReleaseMutex(). 
            /// If the thread ends (even if it aborts), the mutex will never be released and any other threads waiting for this object will block.
            /// Returns true if the mutex was acquired 
            /// 
            /// Threads can nest the mutex, e.g. call WaitForMutex many times, but the mutex will only be released after the same number of Release calls. 
            /// </summary>
            public new int  WaitForMutex()
            {
                if( !base.WaitForMutex() )
                    return 0;
                    
                return 1;
            }
        }

        SplusNVRAM _SplusNVRAM = null;
        
    }
}
