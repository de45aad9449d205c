/*
 * Reads menu items through MenuManagerEngine from the file named by DATA_FILE_PATH and publishes
 * each item's id, name, description and image URL on four banks of 50 string outputs, with the
 * item count on an analog output. GETMENUITEMS does the work: it passes BASE_FOLDER_URL to the
 * engine, asks the engine to read the file, copies each engine item into a MENUITEM structure and
 * then copies that structure onto the matching outputs. It runs once from FunctionMain and again
 * on each push of GET_ALL_ITEMS_DETAILS. ITEMS_COUNT also acts as state: its previous value tells
 * the next refresh how many leftover slots to blank.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharpPro;
using Crestron.SimplSharpPro.CrestronThread;
using Crestron.SimplSharpPro.Diagnostics;
using Crestron.SimplSharpPro.DeviceSupport;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharpProInternal;
using Crestron.OrderingSystemEngine;
namespace UserModule_ORDERING_SYSTEM_MENU_MANAGER_PROCESSOR_V1_0
{
    public class UserModuleClass_ORDERING_SYSTEM_MENU_MANAGER_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Digital inputs, analog outputs, string outputs and parameters are numbered separately,
        /// so index 0 is used both by the digital input and by the analog output.
        /// </summary>
        const uint GET_ALL_ITEMS_DETAILS__DigitalInput__ = 0;
        const uint ITEMS_COUNT__AnalogSerialOutput__ = 0;
        /// <summary>
        /// String outputs sit in blocks of 50: ID 1–50, NAME 51–100, DESCRIPTION 101–150 and IMAGE
        /// URL 151–200. Element i+1 of each array gets number base+i.
        /// </summary>
        const uint ALL_ITEMS_ID__AnalogSerialOutput__ = 1;
        const uint ALL_ITEMS_NAME__AnalogSerialOutput__ = 51;
        const uint ALL_ITEMS_DESCRIPTION__AnalogSerialOutput__ = 101;
        const uint ALL_ITEMS_IMAGE_URL__AnalogSerialOutput__ = 151;
        const uint BASE_FOLDER_URL__Parameter__ = 10;
        const uint DATA_FILE_PATH__Parameter__ = 11;
        
        DigitalInput GET_ALL_ITEMS_DETAILS;
        AnalogOutput ITEMS_COUNT;
        InOutArray<StringOutput> ALL_ITEMS_ID;
        InOutArray<StringOutput> ALL_ITEMS_NAME;
        InOutArray<StringOutput> ALL_ITEMS_DESCRIPTION;
        InOutArray<StringOutput> ALL_ITEMS_IMAGE_URL;
        StringParameter BASE_FOLDER_URL;
        StringParameter DATA_FILE_PATH;
        /// <summary>
        /// Zero-based, with 51 elements. Element LOOP feeds output LOOP+1 of each array.
        /// </summary>
        MENUITEM[] MENUITEMLIST;
        /// <summary>
        /// Created in LogosSimplSharpInitialize. After getMenuItems it exposes itemsCount and
        /// itemDataList, which GETMENUITEMS reads by index.
        /// </summary>
        MenuManagerEngine MENUMANAGERENGINE;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Refreshes every output from the engine. Slots beyond the new count are blanked only up
        /// to the previously published count, so slots above both counts are not touched.
        /// </summary>
        void GETMENUITEMS (  SplusExecutionContext __context__ ) 
            { 
            ushort LOOP = 0;
            
            ushort ITEMSCOUNT = 0;
            
            
            __context__.SourceCodeLine = 157;
            // The folder is set before the read so the engine already holds it when getMenuItems
            // runs.
            MENUMANAGERENGINE.imageFolderPath = BASE_FOLDER_URL.ToString();
            __context__.SourceCodeLine = 158;
            MENUMANAGERENGINE.getMenuItems( DATA_FILE_PATH.ToString()) ; 
            __context__.SourceCodeLine = 160;
            ITEMSCOUNT = MENUMANAGERENGINE.itemsCount ; 
            __context__.SourceCodeLine = 162;
            // With a count of 0, the (ushort)(ITEMSCOUNT - 1) end value would wrap to 65535, so
            // the copy loop is skipped entirely.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ITEMSCOUNT > 0))  ) ) 
                {
                __context__.SourceCodeLine = 164;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                // The end value is inclusive. For example, 3 items give LOOP values 0, 1 and 2.
                ushort __FN_FOREND_VAL__1 = (ushort)( (ITEMSCOUNT - 1) ); 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                // The step is fixed at 1, so only the first branch of the condition is ever
                // tested.
                for ( LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1) ) : ( (LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1) ) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                    {
                    __context__.SourceCodeLine = 166;
                    // Each field is stored in the structure first, and the outputs below are then
                    // fed from the structure rather than directly from the engine.
                    MENUITEMLIST [ (int)LOOP] . ID . UpdateValue ( MENUMANAGERENGINE . itemDataList [ (int)LOOP]. id  ) ; 
                    __context__.SourceCodeLine = 167;
                    MENUITEMLIST [ (int)LOOP] . NAME . UpdateValue ( MENUMANAGERENGINE . itemDataList [ (int)LOOP]. name  ) ; 
                    __context__.SourceCodeLine = 168;
                    MENUITEMLIST [ (int)LOOP] . DESCRIPTION . UpdateValue ( MENUMANAGERENGINE . itemDataList [ (int)LOOP]. description  ) ; 
                    __context__.SourceCodeLine = 169;
                    MENUITEMLIST [ (int)LOOP] . IMAGEURL . UpdateValue ( MENUMANAGERENGINE . itemDataList [ (int)LOOP]. imageURL  ) ; 
                    __context__.SourceCodeLine = 171;
                    // The output arrays are indexed from 1, so item 0 goes to element 1.
                    ALL_ITEMS_ID [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . ID  ) ; 
                    __context__.SourceCodeLine = 172;
                    ALL_ITEMS_NAME [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . NAME  ) ; 
                    __context__.SourceCodeLine = 173;
                    ALL_ITEMS_DESCRIPTION [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . DESCRIPTION  ) ; 
                    __context__.SourceCodeLine = 174;
                    ALL_ITEMS_IMAGE_URL [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . IMAGEURL  ) ; 
                    __context__.SourceCodeLine = 164;
                    } 
                
                }
            
            __context__.SourceCodeLine = 178;
            // ITEMS_COUNT.Value still holds the count from the previous refresh. For example,
            // going from 5 items to 3 runs LOOP 3 and 4, which blanks output elements 4 and 5.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ITEMSCOUNT < ITEMS_COUNT.Value))  ) ) 
                { 
                __context__.SourceCodeLine = 180;
                ushort __FN_FORSTART_VAL__2 = ITEMSCOUNT ;
                ushort __FN_FOREND_VAL__2 = (ushort)( (ITEMS_COUNT.Value - 1) ); 
                int __FN_FORSTEP_VAL__2 = (int)1; 
                for ( LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (LOOP  >= __FN_FORSTART_VAL__2) && (LOOP  <= __FN_FOREND_VAL__2) ) : ( (LOOP  <= __FN_FORSTART_VAL__2) && (LOOP  >= __FN_FOREND_VAL__2) ) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                    { 
                    __context__.SourceCodeLine = 182;
                    // Emptying the structure first means the outputs below are sent empty strings.
                    MENUITEMLIST [ (int)LOOP] . ID . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 183;
                    MENUITEMLIST [ (int)LOOP] . NAME . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 184;
                    MENUITEMLIST [ (int)LOOP] . DESCRIPTION . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 185;
                    MENUITEMLIST [ (int)LOOP] . IMAGEURL . UpdateValue ( "" ) ; 
                    __context__.SourceCodeLine = 187;
                    ALL_ITEMS_ID [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . ID  ) ; 
                    __context__.SourceCodeLine = 188;
                    ALL_ITEMS_NAME [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . NAME  ) ; 
                    __context__.SourceCodeLine = 189;
                    ALL_ITEMS_DESCRIPTION [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . DESCRIPTION  ) ; 
                    __context__.SourceCodeLine = 190;
                    ALL_ITEMS_IMAGE_URL [ LOOP + 1] . UpdateValue ( MENUITEMLIST [ (int)LOOP] . IMAGEURL  ) ; 
                    __context__.SourceCodeLine = 180;
                    } 
                
                }
            
            __context__.SourceCodeLine = 194;
            // The count is written last so that the next call compares against the number of slots
            // it just filled.
            ITEMS_COUNT  .Value = ITEMSCOUNT ; 
            
            }
            
        /// <summary>
        /// Push handler for GET_ALL_ITEMS_DETAILS. It gets an execution context from the event
        /// arguments, runs one refresh, and sends any exception to ObjectCatchHandler.
        /// ObjectFinallyHandler runs in every case.
        /// </summary>
        object GET_ALL_ITEMS_DETAILS_OnPush_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
                __context__.SourceCodeLine = 230;
                GETMENUITEMS (  __context__  ) ; 
                
                
            }
            catch(System.Exception ex) { ObjectCatchHandler(ex); }
            finally { ObjectFinallyHandler( __args__ ); } 
            return this;
            
        }
        
    /// <summary>
    /// Startup entry point. It performs the first refresh, so the outputs are filled without
    /// waiting for a push.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 292;
            GETMENUITEMS (  __context__  ) ; 
            
            
        }
        catch(System.Exception ex) { ObjectCatchHandler(ex); }
        finally { ObjectFinallyHandler( ); } 
        return __obj__;
        
        }
        
    public override void LogosSplusInitialize()
    {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        _SplusNVRAM = new SplusNVRAM( this );
        
        // One MENUITEM is built per slot, with true passed as the volatile flag. Its string fields
        // are allocated in the MENUITEM constructor.
        MENUITEMLIST  = new MENUITEM[ 51 ];
        for( uint i = 0; i < 51; i++ )
        {
            MENUITEMLIST [i] = new MENUITEM( this, true );
            MENUITEMLIST [i].PopulateCustomAttributeList( false );
            
        }
        
        // Each signal is registered under its own number in the list for its kind. The string
        // arrays below follow the same pattern.
        GET_ALL_ITEMS_DETAILS = new DigitalInput( GET_ALL_ITEMS_DETAILS__DigitalInput__, this );
        m_DigitalInputList.Add( GET_ALL_ITEMS_DETAILS__DigitalInput__, GET_ALL_ITEMS_DETAILS );
        
        ITEMS_COUNT = new AnalogOutput( ITEMS_COUNT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ITEMS_COUNT__AnalogSerialOutput__, ITEMS_COUNT );
        
        // The array is created with 50 elements and filled at indices 1 to 50.
        ALL_ITEMS_ID = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            ALL_ITEMS_ID[i+1] = new StringOutput( ALL_ITEMS_ID__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ITEMS_ID__AnalogSerialOutput__ + i, ALL_ITEMS_ID[i+1] );
        }
        
        
        ALL_ITEMS_NAME = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            ALL_ITEMS_NAME[i+1] = new StringOutput( ALL_ITEMS_NAME__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ITEMS_NAME__AnalogSerialOutput__ + i, ALL_ITEMS_NAME[i+1] );
        }
        
        
        ALL_ITEMS_DESCRIPTION = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            ALL_ITEMS_DESCRIPTION[i+1] = new StringOutput( ALL_ITEMS_DESCRIPTION__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ITEMS_DESCRIPTION__AnalogSerialOutput__ + i, ALL_ITEMS_DESCRIPTION[i+1] );
        }
        
        
        ALL_ITEMS_IMAGE_URL = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            ALL_ITEMS_IMAGE_URL[i+1] = new StringOutput( ALL_ITEMS_IMAGE_URL__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ALL_ITEMS_IMAGE_URL__AnalogSerialOutput__ + i, ALL_ITEMS_IMAGE_URL[i+1] );
        }
        
        
        BASE_FOLDER_URL = new StringParameter( BASE_FOLDER_URL__Parameter__, this );
        m_ParameterList.Add( BASE_FOLDER_URL__Parameter__, BASE_FOLDER_URL );
        
        DATA_FILE_PATH = new StringParameter( DATA_FILE_PATH__Parameter__, this );
        m_ParameterList.Add( DATA_FILE_PATH__Parameter__, DATA_FILE_PATH );
        
        
        // A refresh runs only on a push of the input. No handler is attached for its release.
        GET_ALL_ITEMS_DETAILS.OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_ALL_ITEMS_DETAILS_OnPush_0, false ) );
        
        // SplusNVRAM declares no fields, so there is no nonvolatile state to keep between runs.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// GETMENUITEMS dereferences this engine, so a refresh depends on this having run first.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        MENUMANAGERENGINE = new Crestron.OrderingSystemEngine.MenuManagerEngine();
        
    }
    
    public UserModuleClass_ORDERING_SYSTEM_MENU_MANAGER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
        
        /// <summary>
        /// Returns 1 for null and 0 otherwise, giving an integer result in place of a bool.
        /// </summary>
        public int IsNull(Object obj)
        {
            return (obj == null) ? 1 : 0;
        }
        
        [SplusStructAttribute(-1, true, false)]
            public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        /// <summary>
        /// Thin wrappers that change the bool results of the base event calls into 1 or 0.
        /// </summary>
        public class __CEvent__ : CEvent
        { 
            public __CEvent__() {}
            public new void Close() { base.Close(); }
            public new int Reset() { return base.Reset() ? 1 : 0; } 
            public new int Set() { return base.Set() ? 1 : 0; }
            public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; } 
        }
        /// <summary>
        /// The same wrapping for the mutex: WaitForMutex returns 1 or 0 instead of a bool.
        /// </summary>
        public class __CMutex__ : CMutex
        { 
            public __CMutex__() {}
            public new void Close() { base.Close(); }
            public new void ReleaseMutex() { base.ReleaseMutex(); }
            public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; } 
        }
        
    }
    
    /// <summary>
    /// Holds one menu item as four ASCII strings. The structure is the intermediate copy between
    /// the engine's item data and the string outputs.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class MENUITEM : SplusStructureBase
    {
        [SplusStructAttribute(0, false, false)]
            public CrestronString  ID;
        [SplusStructAttribute(1, false, false)]
            public CrestronString  NAME;
        [SplusStructAttribute(2, false, false)]
            public CrestronString  DESCRIPTION;
        [SplusStructAttribute(3, false, false)]
            public CrestronString  IMAGEURL;
            
        public MENUITEM( SplusObject __caller__, bool bIsStructureVolatile ) : base( __caller__, bIsStructureVolatile )
        {
            // Capacities are 10 characters for the id, 50 for the name and 200 each for the
            // description and image URL, all tied to the owning module.
            ID  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 10, Owner );
            NAME  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 50, Owner );
            DESCRIPTION  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 200, Owner );
            IMAGEURL  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 200, Owner );
            
            
        }
        
    }
    
}
