/*
 * Forwards each order's status and order ID to the output slot of the room the order belongs to.
 * Each of the 30 order slots carries a status, an ID and a room ID. Each of the 30 room slots
 * carries a room ID to match against. When an order's room ID input changes, the handler searches
 * the room IDs for an equal string and copies that order's status and ID to the matching room's
 * outputs. LogosSplusInitialize must create every signal array and register the handler before any
 * change event can arrive.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_ORDERING_SYSTEM_ROOM_DATA_FORWARDER_PROCESSOR_V1_0
{
    /// <summary>
    /// Holds six signal arrays of 30 slots each, indexed from 1 to 30. Three arrays are per order
    /// (status, ID, room ID), one holds room IDs, and two are per-room outputs.
    /// </summary>
    public class UserModuleClass_ORDERING_SYSTEM_ROOM_DATA_FORWARDER_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// Base signal numbers: analog inputs and outputs start at 0. String inputs start at 30, 60
        /// and 90, and string outputs start at 30. For example, ORDER_ID_LIST slot 1 is string
        /// input 30 and ROOM_ID_LIST slot 1 is string input 60.
        /// </summary>
        private const uint ORDER_STATUS_LIST__AnalogSerialInput__ = 0;
        private const uint ROOM_ORDER_STATUS_LIST__AnalogSerialOutput__ = 0;
        private const uint ORDER_ID_LIST__AnalogSerialInput__ = 30;
        private const uint ROOM_ORDER_ID_LIST__AnalogSerialOutput__ = 30;
        private const uint ROOM_ID_LIST__AnalogSerialInput__ = 60;
        private const uint ORDER_ROOM_ID_LIST__AnalogSerialInput__ = 90;
        InOutArray<AnalogInput> ORDER_STATUS_LIST;
        InOutArray<AnalogOutput> ROOM_ORDER_STATUS_LIST;
        InOutArray<StringInput> ORDER_ID_LIST;
        InOutArray<StringOutput> ROOM_ORDER_ID_LIST;
        InOutArray<StringInput> ROOM_ID_LIST;
        InOutArray<StringInput> ORDER_ROOM_ID_LIST;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// CASE:  Changes in the ORDER_ROOM_ID_LIST input array section are detected
        /// </summary>
        object ORDER_ROOM_ID_LIST_OnChange_0(object __EventInfo__)
        {
            // Runs only when an ORDER_ROOM_ID_LIST string changes. A change on ORDER_STATUS_LIST
            // or ORDER_ID_LIST alone triggers nothing here, so new values are forwarded only on
            // that order's next room ID change.
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort ROOM_INDEX = 0;
                
                ushort ORDER_INDEX = 0;
                
                
                __context__.SourceCodeLine = 191;
                // Gives the 1-based order slot whose room ID changed; only that one order is
                // processed per event.
                ORDER_INDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 193;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( 30 ) ;
                int __FN_FORSTEP_VAL__1 = (int) ( 1) ;
                ROOM_INDEX = __FN_FORSTART_VAL__1 ;
                // The step is fixed at 1, so only the first clause applies: ROOM_INDEX goes 1, 2 …
                // 30 and the loop ends when it reaches 31.
                while ( ((__FN_FORSTEP_VAL__1 >= 0) && (ROOM_INDEX >= __FN_FORSTART_VAL__1)  && (ROOM_INDEX <= __FN_FOREND_VAL__1)) || ((__FN_FORSTEP_VAL__1 <= 0) && (ROOM_INDEX <= __FN_FORSTART_VAL__1)  && (ROOM_INDEX >= __FN_FOREND_VAL__1)) ) 
                    { 
                    __context__.SourceCodeLine = 195;
                    // This is an exact string comparison of the order's room ID against each
                    // room's ID.
                    if ( Functions.TestForTrue  ( Functions.BoolToInt ( (ORDER_ROOM_ID_LIST[ ORDER_INDEX ] == ROOM_ID_LIST[ ROOM_INDEX ]) ) )) 
                        { 
                        __context__.SourceCodeLine = 197;
                        // Copies the status and ID of the same order slot into the matched room's
                        // slot. For example, if order 4's room ID equals room 7's ID, room output
                        // 7 gets order 4's status and ID.
                        ROOM_ORDER_STATUS_LIST[ ROOM_INDEX ] . Value = ORDER_STATUS_LIST[ ORDER_INDEX ] .UshortValue ; 
                        ROOM_ORDER_ID_LIST[ ROOM_INDEX ] . UpdateValue ( ORDER_ID_LIST[ ORDER_INDEX ] ) ; 
                        __context__.SourceCodeLine = 198;
                        // Stops at the first matching room, so if several rooms share an ID, only
                        // the lowest-numbered one is updated. If no room matches, no output
                        // changes and each room keeps its earlier values.
                        break ; 
                        } 
                    
                    __context__.SourceCodeLine = 193;
                    ROOM_INDEX  = (ushort) ( (ROOM_INDEX + __FN_FORSTEP_VAL__1) ) ; 
                    } 
                
                
            }
            catch (Exception __splusExceptionError__)
            {
                ObjectCatchHandler(__splusExceptionError__);
            }
            finally
            {
                ObjectFinallyHandler(__SignalEventArg__);
            }
            return this;
        }
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusFunctionMainStartCode();
            }
            catch (Exception __splusExceptionError__)
            {
                ObjectCatchHandler(__splusExceptionError__);
            }
            finally
            {
                ObjectFinallyHandler();
            }
            return __obj__;
            
        }
        
        /// <summary>
        /// Builds each array by filling slots 1 to 30 with signals numbered base + 0 through base +
        /// 29. Each signal is registered in the base class's lookup lists under that number.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            ORDER_STATUS_LIST  = new InOutArray<AnalogInput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                // The loop counter i is 0-based but the array slots are 1-based, hence i+1.
                ORDER_STATUS_LIST[i+1] = new AnalogInput( ORDER_STATUS_LIST__AnalogSerialInput__ + i, ORDER_STATUS_LIST__AnalogSerialInput__, this );
                m_AnalogInputList.Add( ORDER_STATUS_LIST__AnalogSerialInput__ + i, ORDER_STATUS_LIST[i+1] );
            }
            
            ROOM_ORDER_STATUS_LIST  = new InOutArray<AnalogOutput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                ROOM_ORDER_STATUS_LIST[i+1] = new AnalogOutput( ROOM_ORDER_STATUS_LIST__AnalogSerialOutput__ + i, this );
                m_AnalogOutputList.Add( ROOM_ORDER_STATUS_LIST__AnalogSerialOutput__ + i, ROOM_ORDER_STATUS_LIST[i+1] );
            }
            
            ORDER_ID_LIST  = new InOutArray<StringInput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                // The argument 10 is passed to every string input created here and in the two
                // loops below.
                ORDER_ID_LIST[i+1] = new StringInput( ORDER_ID_LIST__AnalogSerialInput__ + i, ORDER_ID_LIST__AnalogSerialInput__, 10, this );
                m_StringInputList.Add( ORDER_ID_LIST__AnalogSerialInput__ + i, ORDER_ID_LIST[i+1] );
            }
            
            ROOM_ID_LIST  = new InOutArray<StringInput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                ROOM_ID_LIST[i+1] = new StringInput( ROOM_ID_LIST__AnalogSerialInput__ + i, ROOM_ID_LIST__AnalogSerialInput__, 10, this );
                m_StringInputList.Add( ROOM_ID_LIST__AnalogSerialInput__ + i, ROOM_ID_LIST[i+1] );
            }
            
            ORDER_ROOM_ID_LIST  = new InOutArray<StringInput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                ORDER_ROOM_ID_LIST[i+1] = new StringInput( ORDER_ROOM_ID_LIST__AnalogSerialInput__ + i, ORDER_ROOM_ID_LIST__AnalogSerialInput__, 10, this );
                m_StringInputList.Add( ORDER_ROOM_ID_LIST__AnalogSerialInput__ + i, ORDER_ROOM_ID_LIST[i+1] );
            }
            
            ROOM_ORDER_ID_LIST  = new InOutArray<StringOutput>( 30, this );
            for (uint i = 0; i < 30; i++)
            {
                ROOM_ORDER_ID_LIST[i+1] = new StringOutput( ROOM_ORDER_ID_LIST__AnalogSerialOutput__ + i, this );
                m_StringOutputList.Add( ROOM_ORDER_ID_LIST__AnalogSerialOutput__ + i, ROOM_ORDER_ID_LIST[i+1] );
            }
            
            
            // Attaches the same handler to all 30 room ID inputs. The handler then uses the last
            // modified array index to tell which order changed.
            for( uint i = 0; i < 30; i++ )
                ORDER_ROOM_ID_LIST[i+1].OnSerialChange.Add( new InputChangeHandlerWrapper( ORDER_ROOM_ID_LIST_OnChange_0, false ) );
                
            // SplusNVRAM declares no fields, so this module keeps no non-volatile values of its
            // own.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
            
        }
        
        public UserModuleClass_ORDERING_SYSTEM_ROOM_DATA_FORWARDER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, giving an integer result instead of a
        /// bool.
        /// </summary>
        public int IsNull( object obj ){ if (obj == null) { return 1; } else { return 0; } }
        
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait report success as 1 and failure as 0 instead of
        /// a bool.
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
        /// Wraps CMutex in the same way, so WaitForMutex returns 1 or 0.
        /// </summary>
        public class __CMutex__ : CMutex
        { 
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
        
    }
}
