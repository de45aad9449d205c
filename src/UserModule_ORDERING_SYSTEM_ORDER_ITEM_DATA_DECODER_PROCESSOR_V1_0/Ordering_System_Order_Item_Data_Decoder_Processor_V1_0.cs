/*
 * Splits a colon-delimited serial string into fields whenever the input changes, then sends the
 * first field to a string output and the integer value of the second field to an analog output.
 * LogosSplusInitialize creates the single string input and the two outputs, registers them in the
 * framework's signal lists and attaches the change handler, so it has to run before any input
 * change can be handled. An empty input clears the ID output and sets the quantity to zero. The
 * NVRAM structure declares no fields, so the module keeps no persistent state.
 */
using System;

namespace UserModule_ORDERING_SYSTEM_ORDER_ITEM_DATA_DECODER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_DECODER_PROCESSOR_V1_0 : Crestron.Logos.SplusObjects.SplusObject
    {
        /// <summary>
        /// Signal indices; inputs and outputs are numbered separately, so the input and the
        /// quantity output can both use 0.
        /// </summary>
        private const uint DATA_STRING__AnalogSerialInput__ = 0;
        private const uint QUANTITY__AnalogSerialOutput__ = 0;
        private const uint ID_STRING__AnalogSerialOutput__ = 1;

        private Crestron.Logos.SplusObjects.StringInput DATA_STRING;
        private Crestron.Logos.SplusObjects.AnalogOutput QUANTITY;
        private Crestron.Logos.SplusObjects.StringOutput ID_STRING;

        private SplusNVRAM _SplusNVRAM;

        /// <summary>
        /// Runs on each change of DATA_STRING. It works on a copy so that the input itself is left
        /// intact. Example: "A12:3" gives field 0 = "A12" and field 1 = "3", so ID_STRING becomes
        /// "A12" and QUANTITY becomes 3.
        /// </summary>
        private object DATA_STRING_OnChange_0(object __EventInfo__)
        {
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);

                Crestron.Logos.SplusObjects.CrestronString TEMP_STRING;
                // Its capacity of 100 matches the capacity of the DATA_STRING input, so a full
                // input fits.
                TEMP_STRING  = new Crestron.Logos.SplusObjects.CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 100, this );

                Crestron.Logos.SplusObjects.CrestronString[] TRIMMED_STRING;
                // Holds up to 11 fields of 50 characters each. Only fields 0 and 1 are read after
                // parsing.
                TRIMMED_STRING = new Crestron.Logos.SplusObjects.CrestronString[ 11 ];
                for( uint i = 0; i < 11; i++ )
                    TRIMMED_STRING [i] = new Crestron.Logos.SplusObjects.CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingANSI, 50, this );


                // Counts the fields found so far and is the slot where the next field is written.
                ushort INDEX = 0;

                __context__.SourceCodeLine = 169;
                if ( Crestron.Logos.SplusLibrary.Functions.TestForTrue  ( ( Crestron.Logos.SplusLibrary.Functions.BoolToInt (Crestron.Logos.SplusLibrary.Functions.Length( DATA_STRING ) > 0))) ) 
                    { 
                    __context__.SourceCodeLine = 171;
                    INDEX = (ushort) (0) ; 
                    __context__.SourceCodeLine = 172;
                    TEMP_STRING  .UpdateValue ( DATA_STRING  ) ; 
                    __context__.SourceCodeLine = 173;
                    // Each pass takes the text before the next colon. The loop stops once no colon
                    // remains, and the text left after the last colon becomes the final field.
                    while ( Crestron.Logos.SplusLibrary.Functions.TestForTrue  ( ( Crestron.Logos.SplusLibrary.Functions.BoolToInt (Crestron.Logos.SplusLibrary.Functions.Find( ":" , TEMP_STRING ) > 0))) ) 
                        { 
                        __context__.SourceCodeLine = 175;
                        // Remove returns the text up to and including the first colon and deletes
                        // that text from TEMP_STRING, so each pass shortens the working string.
                        TRIMMED_STRING [ INDEX]  .UpdateValue ( Crestron.Logos.SplusLibrary.Functions.Remove( ":" , TEMP_STRING )  ) ; 
                        __context__.SourceCodeLine = 176;
                        // Drops the last character, which is the colon that Remove kept at the
                        // end.
                        TRIMMED_STRING [ INDEX]  .UpdateValue ( Crestron.Logos.SplusLibrary.Functions.Left( TRIMMED_STRING [ INDEX] , (int)( (Crestron.Logos.SplusLibrary.Functions.Length( TRIMMED_STRING[ INDEX ] ) - 1) ) )  ) ; 
                        __context__.SourceCodeLine = 177;
                        INDEX = (ushort) (INDEX + 1) ; 
                        __context__.SourceCodeLine = 173;
                        } 
                    
                    __context__.SourceCodeLine = 179;
                    // Stores the text after the last colon; when the input has no colon at all,
                    // this is the whole input.
                    TRIMMED_STRING [ INDEX]  .UpdateValue ( TEMP_STRING  ) ; 
                    __context__.SourceCodeLine = 181;
                    ID_STRING  .UpdateValue ( TRIMMED_STRING [ 0 ]  ) ; 
                    __context__.SourceCodeLine = 182;
                    // Atoi converts the numeric text of the second field, and the result is cast
                    // to the 16-bit analog range.
                    QUANTITY  .Value = (ushort) ( Crestron.Logos.SplusLibrary.Functions.Atoi( TRIMMED_STRING[ 1 ] ) ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 186;
                    // An empty input resets both outputs, so old values do not stay on them.
                    ID_STRING  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 187;
                    QUANTITY  .Value = (ushort) ( 0 ) ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            // Returning the module object is the handler's result for the framework.
            return this;
        }

        /// <summary>
        /// Runs only the framework start-up code, because all of the parsing happens in the change
        /// handler.
        /// </summary>
        public override object FunctionMain (object __obj__)
        {
            try
            {
                SplusFunctionMainStartCode();

                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
        }

        
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            // Each signal is created with its index and then added to the matching framework list,
            // which the framework uses to route signals by index.
            QUANTITY = new Crestron.Logos.SplusObjects.AnalogOutput( QUANTITY__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( QUANTITY__AnalogSerialOutput__, QUANTITY );
            
            DATA_STRING = new Crestron.Logos.SplusObjects.StringInput( DATA_STRING__AnalogSerialInput__, 100, this );
            m_StringInputList.Add( DATA_STRING__AnalogSerialInput__, DATA_STRING );
            
            ID_STRING = new Crestron.Logos.SplusObjects.StringOutput( ID_STRING__AnalogSerialOutput__, this );
            m_StringOutputList.Add( ID_STRING__AnalogSerialOutput__, ID_STRING );
            
            
            // Attaches the parser to serial changes on DATA_STRING; without this call, input
            // changes would not be handled.
            DATA_STRING.OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( DATA_STRING_OnChange_0, false ) );
            
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            // Gives the framework the empty NVRAM structure.
            NVRAM = _SplusNVRAM;
            
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
        }
        
        public UserModuleClass_ORDERING_SYSTEM_ORDER_ITEM_DATA_DECODER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        private static Crestron.SimplSharp.CCriticalSection g_criticalSection = new Crestron.SimplSharp.CCriticalSection();
        
        
        [Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : Crestron.Logos.SplusObjects.SplusStructureBase
        {
        
            public SplusNVRAM( Crestron.Logos.SplusObjects.SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, as an integer instead of a bool.
        /// </summary>
        public int IsNull( object obj )
            {
            return ( obj == null ) ? 1 : 0;
        }
            
        /// <summary>
        /// Wraps the event so that its Reset, Set and Wait methods return 1 or 0 instead of a bool.
        /// </summary>
        public class __CEvent__ : Crestron.SimplSharp.CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close( ); }
        
            
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
            
        /// <summary>
        /// Wraps the mutex so that WaitForMutex returns 1 or 0 instead of a bool.
        /// </summary>
        public class __CMutex__ : Crestron.SimplSharp.CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close( ); }
        
            
            public void ReleaseMutex() { base.ReleaseMutex( ); }
            public int WaitForMutex() { return base.WaitForMutex( ) ? 1 : 0; }
        }
    }
}
