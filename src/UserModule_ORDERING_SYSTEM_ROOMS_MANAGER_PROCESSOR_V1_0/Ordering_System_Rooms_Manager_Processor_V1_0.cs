/*
 * Loads a room list from the file named by the DATA_FILE_PATH parameter through RoomManagerEngine,
 * then publishes each room's id and name on indexed string outputs and the room count on an analog
 * output. The same routine, GETROOMSLIST, runs once from FunctionMain and again on each push of
 * GET_ALL_ROOMS_DETAILS. Each room is first copied into the ROOMLIST structure array, and from
 * there to the 1-based output arrays. Outputs left over from a longer previous list are blanked,
 * so stale rooms disappear. The engine instance is created in LogosSimplSharpInitialize and used
 * by every load.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_ORDERING_SYSTEM_ROOMS_MANAGER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_ROOMS_MANAGER_PROCESSOR_V1_0 : Crestron.Logos.SplusObjects.SplusObject
    {
        private static Crestron.SimplSharp.CCriticalSection g_criticalSection = new Crestron.SimplSharp.CCriticalSection();
        
        private const uint GET_ALL_ROOMS_DETAILS__DigitalInput__ = 0;
        /// <summary>
        /// Output numbering is shared: the count uses index 0, room ids use 1 to 50, and room names
        /// use 51 to 100.
        /// </summary>
        private const uint ROOMS_COUNT__AnalogSerialOutput__ = 0;
        private const uint ALL_ROOMS_ID__AnalogSerialOutput__ = 1;
        private const uint ALL_ROOMS_NAME__AnalogSerialOutput__ = 51;
        private const uint DATA_FILE_PATH__Parameter__ = 10;
        Crestron.Logos.SplusObjects.DigitalInput GET_ALL_ROOMS_DETAILS;
        Crestron.Logos.SplusObjects.AnalogOutput ROOMS_COUNT;
        Crestron.Logos.SplusObjects.InOutArray<Crestron.Logos.SplusObjects.StringOutput> ALL_ROOMS_ID;
        Crestron.Logos.SplusObjects.InOutArray<Crestron.Logos.SplusObjects.StringOutput> ALL_ROOMS_NAME;
        Crestron.Logos.SplusObjects.StringParameter DATA_FILE_PATH;
        /// <summary>
        /// Holds 51 entries and is indexed by the zero-based loop counter; entry LOOP is published
        /// on output LOOP + 1 of each output array.
        /// </summary>
        ROOMITEM [] ROOMLIST;
        Crestron.OrderingSystemEngine.RoomManagerEngine ROOMMANAGER;
        SplusNVRAM _SplusNVRAM;
        private void GETROOMSLIST (  SplusExecutionContext __context__ ) 
            { 
            ushort LOOP = 0;
            
            ushort ROOMSCOUNT = 0;
            
            
            __context__.SourceCodeLine = 148;
            // The engine loads the file here and then exposes roomsCount and roomDataList, which
            // the lines below read.
            ROOMMANAGER . getRoomsList ( DATA_FILE_PATH.ToString() ) ; 
            __context__.SourceCodeLine = 150;
            ROOMSCOUNT = ROOMMANAGER.roomsCount ; 
            __context__.SourceCodeLine = 152;
            // This guard is needed because, with a count of 0, ROOMSCOUNT - 1 cast to ushort would
            // wrap to 65535.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ROOMSCOUNT > 0))  ) ) 
                {
                __context__.SourceCodeLine = 154;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort) ( ROOMSCOUNT - 1 ); 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                // With the step fixed at +1, this condition reduces to LOOP running from the start
                // value to the end value inclusive.
                for ( LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (LOOP >= __FN_FORSTART_VAL__1) && (LOOP <= __FN_FOREND_VAL__1) ) : ( (LOOP <= __FN_FORSTART_VAL__1) && (LOOP >= __FN_FOREND_VAL__1) ) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                    {
                    __context__.SourceCodeLine = 156;
                    ( ROOMLIST[ LOOP ] .ID  ) . UpdateValue ( ROOMMANAGER . roomDataList [ LOOP ] . id  ) ; 
                    __context__.SourceCodeLine = 157;
                    ( ROOMLIST[ LOOP ] .NAME  ) . UpdateValue ( ROOMMANAGER . roomDataList [ LOOP ] . name  ) ; 
                    __context__.SourceCodeLine = 159;
                    ( ALL_ROOMS_ID[(int)(LOOP + 1)] ) . UpdateValue ( ROOMLIST [ LOOP ] . ID ) ; 
                    __context__.SourceCodeLine = 160;
                    ( ALL_ROOMS_NAME[(int)(LOOP + 1)] ) . UpdateValue ( ROOMLIST [ LOOP ] . NAME ) ; 
                    __context__.SourceCodeLine = 154;
                    } 
                
                }
            
            __context__.SourceCodeLine = 164;
            // ROOMS_COUNT still holds the previous load's count here, because it is only updated
            // at the end of the routine. For example, if the previous count was 5 and the new
            // count is 3, entries 3 and 4 are cleared, which blanks outputs 4 and 5.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ROOMSCOUNT < ROOMS_COUNT  .Value))  ) ) 
                {
                __context__.SourceCodeLine = 166;
                ushort __FN_FORSTART_VAL__2 = ROOMSCOUNT ;
                ushort __FN_FOREND_VAL__2 = (ushort) ( ROOMS_COUNT  .Value - 1 ); 
                int __FN_FORSTEP_VAL__2 = (int)1; 
                for ( LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (LOOP >= __FN_FORSTART_VAL__2) && (LOOP <= __FN_FOREND_VAL__2) ) : ( (LOOP <= __FN_FORSTART_VAL__2) && (LOOP >= __FN_FOREND_VAL__2) ) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                    {
                    __context__.SourceCodeLine = 168;
                    ( ROOMLIST[ LOOP ] .ID  ) . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 169;
                    ( ROOMLIST[ LOOP ] .NAME  ) . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 171;
                    ( ALL_ROOMS_ID[(int)(LOOP + 1)] ) . UpdateValue ( ROOMLIST [ LOOP ] . ID ) ; 
                    __context__.SourceCodeLine = 172;
                    ( ALL_ROOMS_NAME[(int)(LOOP + 1)] ) . UpdateValue ( ROOMLIST [ LOOP ] . NAME ) ; 
                    __context__.SourceCodeLine = 166;
                    } 
                
                }
            
            __context__.SourceCodeLine = 176;
            // This must come after the clearing block, since that block reads the old count from
            // this output.
            ROOMS_COUNT  .Value = ROOMSCOUNT ; 
            
            }
            
        /// <summary>
        /// Runs on each rising edge of GET_ALL_ROOMS_DETAILS and reloads the whole list from the
        /// file.
        /// </summary>
        object GET_ALL_ROOMS_DETAILS_OnPush_0 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                // Sets up the execution context for this event; ObjectFinallyHandler below is its
                // paired cleanup and runs even when the load throws.
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 212;
                GETROOMSLIST (  __context__ ) ; 
                
                
            }
            catch(System.Exception ErrorObject)
            {
                // Exceptions from the engine or the loops are passed to the framework handler
                // instead of leaving the event callback.
                ObjectCatchHandler(ErrorObject);
            }
            finally
            {
                ObjectFinallyHandler( __SignalEventArg__ );
            }
            return this;
            
        }
        
    /// <summary>
    /// Performs one load at program start, so the outputs are filled before any push arrives.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 274;
            GETROOMSLIST (  __context__ ) ; 
            
            
        }
        catch(System.Exception ErrorObject)
        {
            ObjectCatchHandler(ErrorObject);
        }
        finally
        {
            ObjectFinallyHandler();
            }
        return __obj__;
        }
        
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        // The array has 51 entries although only 50 outputs exist per array.
        ROOMLIST  = new ROOMITEM[ 51 ];
        for( uint i = 0; i < 51; i++ )
        {
            // The true argument is passed as the base structure's bIsStructureVolatile flag.
            ROOMLIST [i] = new ROOMITEM( this, true );
            ROOMLIST [i].PopulateCustomAttributeList( false );
            
        }
        
        
        GET_ALL_ROOMS_DETAILS = new Crestron.Logos.SplusObjects.DigitalInput( GET_ALL_ROOMS_DETAILS__DigitalInput__, this );
        m_DigitalInputList.Add( GET_ALL_ROOMS_DETAILS__DigitalInput__, GET_ALL_ROOMS_DETAILS );
        
        ROOMS_COUNT = new Crestron.Logos.SplusObjects.AnalogOutput( ROOMS_COUNT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ROOMS_COUNT__AnalogSerialOutput__, ROOMS_COUNT );
        
        // Creates 50 outputs addressed by indexes 1 to 50, matching the LOOP + 1 indexing in
        // GETROOMSLIST.
        ALL_ROOMS_ID = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            // Index i + 1 gets signal number 1 + i; for example, i = 0 gives ALL_ROOMS_ID[1] on
            // signal 1, and i = 49 gives ALL_ROOMS_ID[50] on signal 50.
            ALL_ROOMS_ID[i+1] = new Crestron.Logos.SplusObjects.StringOutput( ALL_ROOMS_ID__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ROOMS_ID__AnalogSerialOutput__ + i, ALL_ROOMS_ID[i+1] );
        }
        
        ALL_ROOMS_NAME = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            // Name outputs follow the same pattern from signal 51, so i = 49 gives
            // ALL_ROOMS_NAME[50] on signal 100.
            ALL_ROOMS_NAME[i+1] = new Crestron.Logos.SplusObjects.StringOutput( ALL_ROOMS_NAME__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ROOMS_NAME__AnalogSerialOutput__ + i, ALL_ROOMS_NAME[i+1] );
        }
        
        DATA_FILE_PATH = new Crestron.Logos.SplusObjects.StringParameter( DATA_FILE_PATH__Parameter__, this );
        m_ParameterList.Add( DATA_FILE_PATH__Parameter__, DATA_FILE_PATH );
        
        
        // Connects the push handler; without this registration only the start-up load would ever
        // run.
        GET_ALL_ROOMS_DETAILS.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( GET_ALL_ROOMS_DETAILS_OnPush_0, false ) );
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        // The engine is created here, separately from signal setup, and GETROOMSLIST calls it on
        // every load.
        ROOMMANAGER  = new Crestron.OrderingSystemEngine.RoomManagerEngine();
        
        
    }
    
    public UserModuleClass_ORDERING_SYSTEM_ROOMS_MANAGER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    /// <summary>
    /// Reports null as an integer: 1 when obj is null and 0 otherwise.
    /// </summary>
    public int IsNull( object obj ) {
         return (obj == null) ? 1 : 0;
    }
    
    
[Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : Crestron.Logos.SplusObjects.SplusStructureBase
{

    
    public SplusNVRAM( Crestron.Logos.SplusObjects.SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

/// <summary>
/// Wraps CEvent so that Reset, Set and Wait return 1 on success and 0 on failure, instead of a
/// bool.
/// </summary>
public class __CEvent__ : Crestron.SimplSharp.CEvent
{ 
    public __CEvent__() {}
    public void Close() { base.Close();  }
    public int Reset() { if (!base.Reset()) return 0;  return 1;}
    public int Set() { if (!base.Set()) return 0;  return 1;}     
    public int Wait( int timeOutInMs ) { if (!base.Wait( timeOutInMs )) return 0; return 1; } 
} 

/// <summary>
/// Wraps CMutex in the same way, turning the bool result of WaitForMutex into 1 or 0.
/// </summary>
public class __CMutex__ : Crestron.SimplSharp.CMutex
{ 
    public __CMutex__() {}
    public void Close() { base.Close();  }    
    public void ReleaseMutex() { base.ReleaseMutex();  }     
    public int WaitForMutex(  ) { if (!base.WaitForMutex( )) return 0; return 1; } 
} 

}

/// <summary>
/// Holds one room's id and name as fixed-capacity ASCII strings; GETROOMSLIST fills these before
/// copying them to the outputs.
/// </summary>
[Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
public class ROOMITEM : Crestron.Logos.SplusObjects.SplusStructureBase
{

    
    [Crestron.Logos.SplusObjects.SplusStructAttribute(0, false, false)]
    public Crestron.Logos.SplusObjects.CrestronString  ID;
    [Crestron.Logos.SplusObjects.SplusStructAttribute(1, false, false)]
    public Crestron.Logos.SplusObjects.CrestronString  NAME;
    
    public ROOMITEM( Crestron.Logos.SplusObjects.SplusObject __caller__, bool bIsStructureVolatile ) : base( __caller__, bIsStructureVolatile ) 
    { 
          // The capacities are 10 characters for ID and 50 for NAME, and both strings are owned by
          // the structure's Owner.
          ID  = new Crestron.Logos.SplusObjects.CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 10, Owner );
          NAME  = new Crestron.Logos.SplusObjects.CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 50, Owner );
          
    
    }
    
}

}
