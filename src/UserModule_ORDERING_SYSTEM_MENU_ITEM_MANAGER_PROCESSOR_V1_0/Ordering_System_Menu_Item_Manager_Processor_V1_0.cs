/*
 * Bridges a menu item lookup engine to control-system signals: a change on the analog index input
 * or on the string item ID input asks MenuManagerEngine for a matching item. On a hit, the handler
 * copies the engine's targetItem id, name, description and image URL to four string outputs. On a
 * miss, it blanks all four. The engine is created in LogosSimplSharpInitialize and the signals are
 * built and wired in LogosSplusInitialize. Each handler reads targetItem only after its own lookup
 * call, because that property is the state the lookup fills in.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using OrderingSystemEngine = Crestron.OrderingSystemEngine;

namespace UserModule_ORDERING_SYSTEM_MENU_ITEM_MANAGER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_MENU_ITEM_MANAGER_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Analog and string signals share one numbering per direction. The analog input takes 0
        /// and the string input 1. On the output side the analog output takes 0 and the four string
        /// outputs take 1 to 4.
        /// </summary>
        const uint SEARCH_ITEM_INDEX__AnalogSerialInput__ = 0;
        const uint TARGET_ITEM_INDEX__AnalogSerialOutput__ = 0;
        
        const uint SEARCH_ITEM_ID__AnalogSerialInput__ = 1;
        const uint TARGET_ITEM_ID__AnalogSerialOutput__ = 1;
        const uint TARGET_ITEM_NAME__AnalogSerialOutput__ = 2;
        const uint TARGET_ITEM_DESCRIPTION__AnalogSerialOutput__ = 3;
        const uint TARGET_ITEM_IMAGE_URL__AnalogSerialOutput__ = 4;
        
        AnalogInput SEARCH_ITEM_INDEX;
        AnalogOutput TARGET_ITEM_INDEX;
        
        StringInput SEARCH_ITEM_ID;
        StringOutput TARGET_ITEM_ID;
        StringOutput TARGET_ITEM_NAME;
        StringOutput TARGET_ITEM_DESCRIPTION;
        StringOutput TARGET_ITEM_IMAGE_URL;
        
        /// <summary>
        /// Single engine shared by both handlers; its targetItem holds the result of whichever
        /// lookup ran last.
        /// </summary>
        OrderingSystemEngine.MenuManagerEngine MENUMANAGERENGINE;
        
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Runs when the analog index input changes and refreshes the four string outputs from the
        /// item found at that index.
        /// </summary>
        object SEARCH_ITEM_INDEX_OnChange_0 ( Object __EventInfo__ )
        { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                // Starts the execution context for this event; ObjectFinallyHandler in the finally
                // block closes it on every exit path, including exceptions.
                SplusExecutionContext __context__ = SplusThreadStartCode(args); 
                ushort VAR_ITEM_FOUND = 0;
                
                
                __context__.SourceCodeLine = 159;
                // The engine's integer result is narrowed to ushort and treated as a found flag;
                // targetItem is only meaningful after this call.
                VAR_ITEM_FOUND = (ushort) ( MENUMANAGERENGINE.getItemByIndex( (int)( SEARCH_ITEM_INDEX  .ShortValue )) ) ; 
                __context__.SourceCodeLine = 161;
                // Zero counts as not found. For example, a result of 0 takes the else branch and
                // clears every output, while a result of 1 copies the item's fields.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( VAR_ITEM_FOUND > 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 163;
                    // The four fields all come from the same targetItem, so they describe one item
                    // as long as no other lookup runs in between.
                    TARGET_ITEM_ID  .UpdateValue ( MENUMANAGERENGINE . targetItem . id  ) ; 
                    __context__.SourceCodeLine = 164;
                    TARGET_ITEM_NAME  .UpdateValue ( MENUMANAGERENGINE . targetItem . name  ) ; 
                    __context__.SourceCodeLine = 165;
                    TARGET_ITEM_DESCRIPTION  .UpdateValue ( MENUMANAGERENGINE . targetItem . description  ) ; 
                    __context__.SourceCodeLine = 166;
                    TARGET_ITEM_IMAGE_URL  .UpdateValue ( MENUMANAGERENGINE . targetItem . imageURL  ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 170;
                    // Blanking every output prevents fields from an earlier successful lookup from
                    // lingering after a miss.
                    TARGET_ITEM_ID  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 171;
                    TARGET_ITEM_NAME  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 172;
                    TARGET_ITEM_DESCRIPTION  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 173;
                    TARGET_ITEM_IMAGE_URL  .UpdateValue ( ""  ) ; 
                    }
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            // Returning this matches the object-returning handler signature that
            // InputChangeHandlerWrapper expects.
            return this;
            
        }
        
    /// <summary>
    /// Same flow as the index handler, but the lookup key is the text of the item ID string input.
    /// </summary>
    object SEARCH_ITEM_ID_OnChange_1 ( Object __EventInfo__ )
    
        { 
        
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        
            try
            {
                
            SplusExecutionContext __context__ = SplusThreadStartCode(args); 
            
                ushort VAR_ITEM_FOUND = 0;
                
                
                __context__.SourceCodeLine = 181;
                // The string input's current text is passed as the ID. That input holds at most 10
                // characters, as set when it is constructed.
                VAR_ITEM_FOUND = (ushort) ( MENUMANAGERENGINE.getItemByItemID( SEARCH_ITEM_ID .ToString()) ) ; 
                __context__.SourceCodeLine = 183;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( VAR_ITEM_FOUND > 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 185;
                    TARGET_ITEM_ID  .UpdateValue ( MENUMANAGERENGINE . targetItem . id  ) ; 
                    __context__.SourceCodeLine = 186;
                    TARGET_ITEM_NAME  .UpdateValue ( MENUMANAGERENGINE . targetItem . name  ) ; 
                    __context__.SourceCodeLine = 187;
                    TARGET_ITEM_DESCRIPTION  .UpdateValue ( MENUMANAGERENGINE . targetItem . description  ) ; 
                    __context__.SourceCodeLine = 188;
                    TARGET_ITEM_IMAGE_URL  .UpdateValue ( MENUMANAGERENGINE . targetItem . imageURL  ) ; 
                    } 
                
                else 
                    {
                    // As with the index search, a miss clears all four outputs rather than leaving
                    // earlier values in place.
                    __context__.SourceCodeLine = 192;
                    TARGET_ITEM_ID  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 193;
                    TARGET_ITEM_NAME  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 194;
                    TARGET_ITEM_DESCRIPTION  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 195;
                    TARGET_ITEM_IMAGE_URL  .UpdateValue ( ""  ) ; 
                    }
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Has no startup logic of its own; it only opens and closes the main execution context and
    /// returns the object it was given.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        }
        
        /// <summary>
        /// Each signal is constructed with its number and then registered in the matching
        /// base-class list under that same number. The change handlers are attached only after the
        /// signals exist.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            SEARCH_ITEM_INDEX = new AnalogInput( SEARCH_ITEM_INDEX__AnalogSerialInput__, this );
            m_AnalogInputList.Add( SEARCH_ITEM_INDEX__AnalogSerialInput__, SEARCH_ITEM_INDEX );
            
            TARGET_ITEM_INDEX = new AnalogOutput( TARGET_ITEM_INDEX__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( TARGET_ITEM_INDEX__AnalogSerialOutput__, TARGET_ITEM_INDEX );
            
            // The 10 sets the maximum length of the item ID string this input accepts.
            SEARCH_ITEM_ID = new StringInput( SEARCH_ITEM_ID__AnalogSerialInput__, 10, this );
            m_StringInputList.Add( SEARCH_ITEM_ID__AnalogSerialInput__, SEARCH_ITEM_ID );
            
            TARGET_ITEM_ID = new StringOutput( TARGET_ITEM_ID__AnalogSerialOutput__, this );
            m_StringOutputList.Add( TARGET_ITEM_ID__AnalogSerialOutput__, TARGET_ITEM_ID );
            
            TARGET_ITEM_NAME = new StringOutput( TARGET_ITEM_NAME__AnalogSerialOutput__, this );
            m_StringOutputList.Add( TARGET_ITEM_NAME__AnalogSerialOutput__, TARGET_ITEM_NAME );
            
            TARGET_ITEM_DESCRIPTION = new StringOutput( TARGET_ITEM_DESCRIPTION__AnalogSerialOutput__, this );
            m_StringOutputList.Add( TARGET_ITEM_DESCRIPTION__AnalogSerialOutput__, TARGET_ITEM_DESCRIPTION );
            
            TARGET_ITEM_IMAGE_URL = new StringOutput( TARGET_ITEM_IMAGE_URL__AnalogSerialOutput__, this );
            m_StringOutputList.Add( TARGET_ITEM_IMAGE_URL__AnalogSerialOutput__, TARGET_ITEM_IMAGE_URL );
            
            
            // Binds each input's change event to its handler; nothing else in the class calls the
            // handlers directly.
            SEARCH_ITEM_INDEX.OnAnalogChange.Add( new InputChangeHandlerWrapper( SEARCH_ITEM_INDEX_OnChange_0, false ) );
            SEARCH_ITEM_ID.OnSerialChange.Add( new InputChangeHandlerWrapper( SEARCH_ITEM_ID_OnChange_1, false ) );
            // The NVRAM structure declares no fields, so it carries no persisted data for this
            // module.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
        }
        /// <summary>
        /// Creates the engine that both change handlers dereference; a change arriving before this
        /// point would find MENUMANAGERENGINE null.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            {
                MENUMANAGERENGINE  = new OrderingSystemEngine.MenuManagerEngine(); 
            }
            
            
        }
        
        /// <summary>
        /// Passes the instance name, reference ID and string encoding straight to SplusObject.
        /// </summary>
        public UserModuleClass_ORDERING_SYSTEM_MENU_ITEM_MANAGER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        /// <summary>
        /// Returns 1 for null and 0 otherwise, an integer rather than a bool.
        /// </summary>
        public int IsNull (  object obj ) 
            { 
            return (obj == null) ? 1 : 0;
            
            }
            
        /// <summary>
        /// Empty attribute-marked structure whose only role is to give the module an NVRAM object
        /// to assign in LogosSplusInitialize.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        /// <summary>
        /// Thin wrapper over CEvent that turns each bool result into 1 or 0, so callers receive
        /// integers.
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
        /// Same bool-to-integer wrapping for CMutex: WaitForMutex yields 1 when the mutex was
        /// acquired, otherwise 0.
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
