/*
 * Decodes an order description that arrives as text on a serial input and spreads it across
 * separate outputs. When the input changes, the handler passes the text to an OrdersManager. The
 * manager parses it and exposes the order ID, status, item count and item list as properties,
 * which the handler copies onto analog and string outputs. The room ID is taken from the order ID,
 * and item slots left over from a longer earlier order are blanked. LogosSplusInitialize registers
 * the signals and the change handler, and LogosSimplSharpInitialize creates the OrdersManager that
 * the handler reads.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.OrderingSystemEngine;

namespace UserModule_ORDERING_SYSTEM_ORDER_DATA_DECODER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_ORDER_DATA_DECODER_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Signals are numbered per kind: analog outputs 0 and 1, string input 0, string outputs 2
        /// and 3, and the item outputs from 4 upward, so the 30 item slots use indexes 4 through
        /// 33.
        /// </summary>
        const uint ORDER_STATUS__AnalogSerialOutput__ = 0;
        const uint ORDER_ITEMS_COUNT__AnalogSerialOutput__ = 1;
        const uint ORDER_DATA_STRING__AnalogSerialInput__ = 0;
        const uint ORDER_ID__AnalogSerialOutput__ = 2;
        const uint ROOM_ID__AnalogSerialOutput__ = 3;
        const uint ITEMS_DATA_STRING__AnalogSerialOutput__ = 4;
        
        AnalogOutput ORDER_STATUS;
        AnalogOutput ORDER_ITEMS_COUNT;
        StringInput ORDER_DATA_STRING;
        StringOutput ORDER_ID;
        StringOutput ROOM_ID;
        /// <summary>
        /// Item slots are addressed 1 to 30, and slot n carries the item at list index n-1.
        /// </summary>
        InOutArray<StringOutput> ITEMS_DATA_STRING;
        /// <summary>
        /// Holds the most recently decoded order. It is created in LogosSimplSharpInitialize, and
        /// the change handler reads from it, so that setup must have run first.
        /// </summary>
        OrdersManager ORDERSMANAGER;
        SplusNVRAM _SplusNVRAM;
        
        
        /// <summary>
        /// Runs on every change of ORDER_DATA_STRING. Exceptions go to ObjectCatchHandler, and
        /// ObjectFinallyHandler runs on every exit.
        /// </summary>
        object ORDER_DATA_STRING_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort I = 0;
                // Working copy of the order ID, sized for up to 10 ASCII characters.
                CrestronString TARGET_ORDER_ID =  new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 10, this );
                ushort TARGET_ORDER_STATUS = 0;
                ushort TARGET_ORDER_ITEMS_COUNT = 0;
                
                
                __context__.SourceCodeLine = 194;
                // A non-empty string is decoded. An empty one clears the order outputs in the else
                // branch.
                if ( Functions.TestForTrue  ( ( Functions.Length( ORDER_DATA_STRING ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 196;
                    // Must run before the reads below, which take their values from properties
                    // this call fills in.
                    ORDERSMANAGER . extractOrderData ( ORDER_DATA_STRING.ToString() ) ; 
                    __context__.SourceCodeLine = 199;
                    TARGET_ORDER_ID  .UpdateValue ( ORDERSMANAGER . targetOrderID  ) ; 
                    __context__.SourceCodeLine = 200;
                    ORDER_ID  .UpdateValue ( TARGET_ORDER_ID  ) ; 
                    __context__.SourceCodeLine = 203;
                    TARGET_ORDER_STATUS = (ushort) ( ORDERSMANAGER.targetOrderStatus ) ; 
                    __context__.SourceCodeLine = 204;
                    ORDER_STATUS.Value = TARGET_ORDER_STATUS ; 
                    __context__.SourceCodeLine = 207;
                    // The room ID is the order ID without its first character, because Right keeps
                    // the last Length-1 characters. For example, "A12" becomes "12".
                    ROOM_ID  .UpdateValue ( Functions.Right ( TARGET_ORDER_ID ,  (int) ( (Functions.Length( TARGET_ORDER_ID ) - 1) ) )  ) ; 
                    __context__.SourceCodeLine = 210;
                    TARGET_ORDER_ITEMS_COUNT = ORDERSMANAGER.targetOrderItemsCount ; 
                    __context__.SourceCodeLine = 212;
                    // With a count of 0, the end value count-1 would wrap to 65535 as a ushort, so
                    // this guard keeps the loop from running at all.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TARGET_ORDER_ITEMS_COUNT > 0 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 214;
                        ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                        ushort __FN_FOREND_VAL__1 = (ushort)( (TARGET_ORDER_ITEMS_COUNT - 1) );
                        int __FN_FORSTEP_VAL__1 = (int)1;
                        for ( I = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I >= __FN_FORSTART_VAL__1) && (I <= __FN_FOREND_VAL__1) ) : ( (I <= __FN_FORSTART_VAL__1) && (I >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1)
                            { 
                            __context__.SourceCodeLine = 216;
                            // Converts the zero-based list index into a one-based output slot:
                            // item 0 goes to slot 1, and item 2 goes to slot 3.
                            ITEMS_DATA_STRING[ I + 1 ] . UpdateValue ( ORDERSMANAGER . targetOrderItemList [ I ]  ) ; 
                            __context__.SourceCodeLine = 214;
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 220;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TARGET_ORDER_ITEMS_COUNT < ORDER_ITEMS_COUNT.Value ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 222;
                        ushort __FN_FORSTART_VAL__2 = TARGET_ORDER_ITEMS_COUNT;
                        ushort __FN_FOREND_VAL__2 = (ushort)( (ORDER_ITEMS_COUNT.Value - 1) );
                        int __FN_FORSTEP_VAL__2 = (int)1;
                        for ( I = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I >= __FN_FORSTART_VAL__2) && (I <= __FN_FOREND_VAL__2) ) : ( (I <= __FN_FORSTART_VAL__2) && (I >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2)
                            { 
                            __context__.SourceCodeLine = 224;
                            ITEMS_DATA_STRING[ I + 1 ] . UpdateValue ( ""  ) ; 
                            __context__.SourceCodeLine = 222;
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 228;
                    // Updated only after the blanking step, because that step compares the new
                    // count with the old one.
                    ORDER_ITEMS_COUNT.Value = TARGET_ORDER_ITEMS_COUNT ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 232;
                    // Empty input resets the ID, room, status and item outputs.
                    TARGET_ORDER_ID  .UpdateValue ( ""  ) ; 
                    ORDER_ID  .UpdateValue ( TARGET_ORDER_ID  ) ; 
                    __context__.SourceCodeLine = 233;
                    ROOM_ID  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 234;
                    ORDER_STATUS.Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 235;
                    // Blanks only slots 1 through the previous count, which are the slots the last
                    // order filled.
                    for ( I = 1; I <= ORDER_ITEMS_COUNT.Value; I++ )
                        { 
                        ITEMS_DATA_STRING[ I ] . UpdateValue ( ""  ) ; 
                        } 
                    
                    ORDER_ITEMS_COUNT.Value = (ushort) ( 0 ) ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            // The event handler returns the module object itself.
            return this;
            
        } 
        
        /// <summary>
        /// Only runs the standard start-up code; all decoding is driven by the input change
        /// handler.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusFunctionMainStartCode();
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            
        } 
        
        /// <summary>
        /// NVRAM structure with no fields. It is still created and assigned to NVRAM during
        /// LogosSplusInitialize.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            
            // Each signal is built with its index and added to the list for its kind under that
            // same index.
            ORDER_STATUS = new AnalogOutput( ORDER_STATUS__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( ORDER_STATUS__AnalogSerialOutput__, ORDER_STATUS );
            
            ORDER_ITEMS_COUNT = new AnalogOutput( ORDER_ITEMS_COUNT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( ORDER_ITEMS_COUNT__AnalogSerialOutput__, ORDER_ITEMS_COUNT );
            
            // Accepts up to 500 characters of order data.
            ORDER_DATA_STRING = new StringInput( ORDER_DATA_STRING__AnalogSerialInput__, 500, this );
            m_StringInputList.Add( ORDER_DATA_STRING__AnalogSerialInput__, ORDER_DATA_STRING );
            
            ORDER_ID = new StringOutput( ORDER_ID__AnalogSerialOutput__, this );
            m_StringOutputList.Add( ORDER_ID__AnalogSerialOutput__, ORDER_ID );
            
            ROOM_ID = new StringOutput( ROOM_ID__AnalogSerialOutput__, this );
            m_StringOutputList.Add( ROOM_ID__AnalogSerialOutput__, ROOM_ID );
            
            ITEMS_DATA_STRING = new InOutArray<StringOutput>( 30, this );
            for( uint i = 0; i < 30; i++ )
            {
                // Slot i+1 gets signal index 4+i, so slot 1 is 4 and slot 30 is 33.
                ITEMS_DATA_STRING[i+1] = new StringOutput( ITEMS_DATA_STRING__AnalogSerialOutput__ + i, this );
                m_StringOutputList.Add( ITEMS_DATA_STRING__AnalogSerialOutput__ + i, ITEMS_DATA_STRING[i+1] );
            }
            
            
            // Registers the decoder to run on each serial change of the order data input.
            ORDER_DATA_STRING.OnSerialChange.Add( new InputChangeHandlerWrapper( ORDER_DATA_STRING_OnChange_0, false ) );
            
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
            ORDERSMANAGER  = new OrdersManager();
            
            
        }
        
        public UserModuleClass_ORDERING_SYSTEM_ORDER_DATA_DECODER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        /// <summary>
        /// Wrapper around CEvent that turns each boolean result into 1 or 0.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
            
        /// <summary>
        /// Wrapper around CMutex that turns the wait result into 1 or 0.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
        /// <summary>
        /// Returns 1 when obj is null and 0 otherwise.
        /// </summary>
        public int IsNull ( object obj )
        {
            return (obj == null) ? 1 : 0;
        }
        
    }
    
    
}
