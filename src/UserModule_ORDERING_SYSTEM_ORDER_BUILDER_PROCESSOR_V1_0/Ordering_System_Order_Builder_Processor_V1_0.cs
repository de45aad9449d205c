/*
 * Turns touch-panel signals into an order held in an OrderBuilder object and publishes that
 * order's state as analog and serial outputs. The create and cancel handlers copy the room and
 * order IDs into ORDERBUILDER and put the resulting order string on ORDER_DATA_STRING. The item
 * handlers (add, delete, cancel, and a manager status of completed or canceled) read itemsCount,
 * orderStatus and itemList back from the builder and mirror them onto ITEMS_COUNT, ORDER_STATUS
 * and the 30 ITEMS_DATA_STRING outputs. ORDERBUILDER is the state all handlers share and is
 * created in LogosSimplSharpInitialize, while LogosSplusInitialize creates the signals and
 * attaches the handlers. The published ITEMS_COUNT also records how many item outputs hold text,
 * which tells the handlers which slots to blank after the list shrinks.
 */
using System;
using Crestron;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_ORDERING_SYSTEM_ORDER_BUILDER_PROCESSOR_V1_0
{
    /// <summary>
    /// This Module handles the creation and editing of an order,
    /// it will receive Items from a touch panel then create an Order string using the Ordering System Engine which can be sent to the Manager
    /// it support 1 Order upto 30 items
    /// </summary>
    public class UserModuleClass_ORDERING_SYSTEM_ORDER_BUILDER_PROCESSOR_V1_0 : SplusObject
    {
        /// <summary>
        /// Static, so one instance of this lock object is shared by every instance of the module
        /// class.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Signal numbers for the five push inputs; each handler below is attached to the input
        /// built from one of these numbers.
        /// </summary>
        const uint CREATE_ORDER__DigitalInput__ = 0;
        const uint CANCEL_ORDER__DigitalInput__ = 1;
        const uint ADD_ITEM__DigitalInput__ = 2;
        const uint DELETE_ITEM__DigitalInput__ = 3;
        const uint GET_ITEM_DATA__DigitalInput__ = 4;
        /// <summary>
        /// Analog and string signals share one numbering per direction: analog inputs take 0 and 1
        /// and string inputs 2 to 4, while analog outputs take 0 and 1 and string outputs start at
        /// 2. ITEMS_DATA_STRING continues from 4 through 33.
        /// </summary>
        const uint ITEM_NUMBER__AnalogSerialInput__ = 0;
        const uint ITEMS_COUNT__AnalogSerialOutput__ = 0;
        const uint ORDER_STATUS_FROM_MANAGER__AnalogSerialInput__ = 1;
        const uint ORDER_STATUS__AnalogSerialOutput__ = 1;
        const uint ROOM_ID__AnalogSerialInput__ = 2;
        const uint TARGET_ITEM_DATA_STRING__AnalogSerialOutput__ = 2;
        const uint ORDER_ID__AnalogSerialInput__ = 3;
        const uint ORDER_DATA_STRING__AnalogSerialOutput__ = 3;
        const uint ITEM_DATA_STRING__AnalogSerialInput__ = 4;
        const uint ITEMS_DATA_STRING__AnalogSerialOutput__ = 4;
        
        Crestron.Logos.SplusObjects.DigitalInput CREATE_ORDER;
        Crestron.Logos.SplusObjects.DigitalInput CANCEL_ORDER;
        Crestron.Logos.SplusObjects.DigitalInput ADD_ITEM;
        Crestron.Logos.SplusObjects.DigitalInput DELETE_ITEM;
        Crestron.Logos.SplusObjects.DigitalInput GET_ITEM_DATA;
        Crestron.Logos.SplusObjects.AnalogInput ITEM_NUMBER;
        Crestron.Logos.SplusObjects.AnalogOutput ITEMS_COUNT;
        Crestron.Logos.SplusObjects.AnalogInput ORDER_STATUS_FROM_MANAGER;
        Crestron.Logos.SplusObjects.AnalogOutput ORDER_STATUS;
        Crestron.Logos.SplusObjects.StringInput ROOM_ID;
        Crestron.Logos.SplusObjects.StringOutput TARGET_ITEM_DATA_STRING;
        Crestron.Logos.SplusObjects.StringInput ORDER_ID;
        Crestron.Logos.SplusObjects.StringOutput ORDER_DATA_STRING;
        Crestron.Logos.SplusObjects.StringInput ITEM_DATA_STRING;
        /// <summary>
        /// Item outputs indexed from 1 to 30, while the builder's itemList is indexed from 0, so
        /// every write uses slot I + 1 for item I.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> ITEMS_DATA_STRING;
        /// <summary>
        /// Holds the order being edited: its IDs, status, items and the strings it produces. Every
        /// handler reads or changes this one object.
        /// </summary>
        Crestron.OrderingSystemEngine.OrderBuilder ORDERBUILDER;
        /// <summary>
        /// Has no fields of its own; it is only handed to the base class as NVRAM during
        /// initialization.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
        // builds a new order
        private object CREATE_ORDER_OnPush_0 ( Object __EventInfo__ )
        {
            // The event argument is cast without a check, so this handler expects to be called
            // only through the push wrapper registered in LogosSplusInitialize.
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
                __context__.SourceCodeLine = 190;
                // A room ID is required; ORDER_ID is not checked and may be empty when copied into
                // the builder.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( ROOM_ID ) > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 192;
                    // The IDs are copied into the builder on every push, so the most recent input
                    // values are used even if they changed since the last order.
                    ORDERBUILDER . orderID = ORDER_ID.ToString ( ) ; 
                    __context__.SourceCodeLine = 193;
                    ORDERBUILDER . roomID = ROOM_ID.ToString ( ) ; 
                    __context__.SourceCodeLine = 194;
                    // createOrder both builds the outbound order string and updates the builder's
                    // status, which is published on the next line.
                    ORDER_DATA_STRING  .UpdateValue ( ORDERBUILDER . createOrder ( )  ) ; 
                    __context__.SourceCodeLine = 195;
                    ORDER_STATUS . Value = ORDERBUILDER.orderStatus ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 199;
                    // Without a room ID the order string output is set to empty, so the previous
                    // order string is not left on the output.
                    ORDER_DATA_STRING  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 201;
                    Trace( "++++++++++++++++++++") ; 
                    __context__.SourceCodeLine = 202;
                    Trace( "+++++ SIMPL+ LOG: ERROR: Unable to create order, Invalid Room ID") ; 
                    __context__.SourceCodeLine = 203;
                    Trace( "++++++++++++++++++++") ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArgs__); }
            return this;
            
        }
    
    // builds an order Cancel
    private object CANCEL_ORDER_OnPush_1 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            
            // Loop counter shared by the refill and blanking loops below.
            ushort I = 0;
            
            ushort TEMP_ITEMS_COUNT = 0;
            
            __context__.SourceCodeLine = 212;
            // Same room ID rule as order creation; without one no cancel command is built and
            // nothing in the builder changes.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( ROOM_ID ) > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 214;
                ORDERBUILDER . orderID = ORDER_ID.ToString ( ) ; 
                __context__.SourceCodeLine = 215;
                ORDERBUILDER . roomID = ROOM_ID.ToString ( ) ; 
                __context__.SourceCodeLine = 217;
                // The published status is New, Updated, Preparing or OnTheWay, so the order is
                // already known to the manager and a cancel command string is built for it.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS.Value == ORDERBUILDER.StatusNew) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS.Value == ORDERBUILDER.StatusUpdated) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS.Value == ORDERBUILDER.StatusPreparing) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS.Value == ORDERBUILDER.StatusOnTheWay) ) )) ) ) 
                    { 
                    __context__.SourceCodeLine = 222;
                    ORDER_DATA_STRING  .UpdateValue ( ORDERBUILDER . cancelOrder ( )  ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 224;
                    // A status of NotSent means local edits exist that the manager has not seen.
                    // Any other status matches neither branch and leaves the order untouched,
                    // though the outputs below are still refreshed.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_STATUS.Value == ORDERBUILDER.StatusNotSent))  ) ) 
                        {
                        __context__.SourceCodeLine = 226;
                        // If the manager still holds an active copy, the local edits are dropped
                        // and the builder returns to the order the manager reported; otherwise
                        // there is nothing to return to and the order is emptied.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusNew) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusUpdated) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusPreparing) ) ) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusOnTheWay) ) )) ) ) 
                            { 
                            __context__.SourceCodeLine = 231;
                            // The manager's status is passed in, so the restored order takes that
                            // status rather than NotSent.
                            ORDERBUILDER . revertToPreviousOrder ( ORDER_STATUS_FROM_MANAGER.UshortValue) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 235;
                            ORDERBUILDER . clearOrder ( ) ; 
                            } 
                        
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 239;
                // Read once and reused so the refill loop, the blanking loop and ITEMS_COUNT all
                // work from the same count.
                TEMP_ITEMS_COUNT = ORDERBUILDER.itemsCount ; 
                __context__.SourceCodeLine = 240;
                ORDER_STATUS . Value = ORDERBUILDER.orderStatus ; 
                __context__.SourceCodeLine = 242;
                // Needed because TEMP_ITEMS_COUNT - 1 is cast to ushort: with 0 items the end
                // value would wrap to 65535 and the loop would try to copy 65536 items.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 244;
                    ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                    ushort __FN_FOREND_VAL__1 = (ushort)( (TEMP_ITEMS_COUNT - 1) ) ;
                    int __FN_FORSTEP_VAL__1 = (int)1;
                    for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I >= __FN_FORSTART_VAL__1) && (I <= __FN_FOREND_VAL__1) ) : ( (I <= __FN_FORSTART_VAL__1) && (I >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 246;
                        ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ORDERBUILDER . itemList [ I ]  ) ; 
                        __context__.SourceCodeLine = 244;
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 250;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT < ITEMS_COUNT.Value))  ) ) 
                    { 
                    __context__.SourceCodeLine = 252;
                    ushort __FN_FORSTART_VAL__2 = TEMP_ITEMS_COUNT ;
                    ushort __FN_FOREND_VAL__2 = (ushort)( (ITEMS_COUNT.Value - 1) ) ;
                    int __FN_FORSTEP_VAL__2 = (int)1;
                    for ( I  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I >= __FN_FORSTART_VAL__2) && (I <= __FN_FOREND_VAL__2) ) : ( (I <= __FN_FORSTART_VAL__2) && (I >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 254;
                        // Blank slots are written with an empty string instead of being left
                        // alone, so the panel stops showing items that are no longer in the order.
                        ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 252;
                        }
                    
                    } 
                
                __context__.SourceCodeLine = 258;
                // Published last because both loops above compare against the old ITEMS_COUNT;
                // updating it first would stop stale slots from being blanked.
                ITEMS_COUNT . Value = TEMP_ITEMS_COUNT ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 262;
                // Clears the order string output for the same reason as in order creation when the
                // room ID is empty.
                ORDER_DATA_STRING  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 264;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 265;
                Trace( "+++++ SIMPL+ LOG: ERROR: Unable to create order cancel command, Invalid Room ID") ; 
                __context__.SourceCodeLine = 266;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArgs__); }
        return this;
        
    }
    
    /// <summary>
    /// Appends the text on ITEM_DATA_STRING to the order, then republishes status, all item slots
    /// and the count. This handler does not check the room ID.
    /// </summary>
    private object ADD_ITEM_OnPush_2 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            
            ushort I = 0;
            
            ushort TEMP_ITEMS_COUNT = 0;
            
            __context__.SourceCodeLine = 276;
            // The item text is passed as received, up to the 100-character limit of the input set
            // in LogosSplusInitialize.
            ORDERBUILDER . addItem ( ITEM_DATA_STRING.ToString ( ) ) ; 
            __context__.SourceCodeLine = 278;
            TEMP_ITEMS_COUNT = ORDERBUILDER.itemsCount ; 
            __context__.SourceCodeLine = 279;
            // Status is read back after the add because the builder may change it, for example to
            // mark that the order holds edits.
            ORDER_STATUS . Value = ORDERBUILDER.orderStatus ; 
            __context__.SourceCodeLine = 281;
            // Every slot up to the count is rewritten, not only the new one, so the panel matches
            // the builder's list even if the builder reorders items.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 283;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort)( (TEMP_ITEMS_COUNT - 1) ) ;
                int __FN_FORSTEP_VAL__1 = (int)1;
                for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I >= __FN_FORSTART_VAL__1) && (I <= __FN_FOREND_VAL__1) ) : ( (I <= __FN_FORSTART_VAL__1) && (I >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 285;
                    ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ORDERBUILDER . itemList [ I ]  ) ; 
                    __context__.SourceCodeLine = 283;
                    } 
                
                } 
            
            __context__.SourceCodeLine = 289;
            // After an add the count normally grows, so this blanking step only runs if the
            // builder's count ended up below the published one.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT < ITEMS_COUNT.Value))  ) ) 
                { 
                __context__.SourceCodeLine = 291;
                ushort __FN_FORSTART_VAL__2 = TEMP_ITEMS_COUNT ;
                ushort __FN_FOREND_VAL__2 = (ushort)( (ITEMS_COUNT.Value - 1) ) ;
                int __FN_FORSTEP_VAL__2 = (int)1;
                for ( I  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I >= __FN_FORSTART_VAL__2) && (I <= __FN_FOREND_VAL__2) ) : ( (I <= __FN_FORSTART_VAL__2) && (I >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                    { 
                    __context__.SourceCodeLine = 293;
                    ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 291;
                    }
                
                } 
            
            __context__.SourceCodeLine = 297;
            // Must stay after the blanking check, which compares against the count published
            // before this push.
            ITEMS_COUNT . Value = TEMP_ITEMS_COUNT ; 
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArgs__); }
        return this;
        
    }
    
    /// <summary>
    /// Removes the item named by ITEM_NUMBER, then refills the slots; the remaining items move down
    /// one slot, and the freed last slot is blanked.
    /// </summary>
    private object DELETE_ITEM_OnPush_3 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            
            ushort I = 0;
            
            ushort TEMP_ITEMS_COUNT = 0;
            
            __context__.SourceCodeLine = 306;
            // ITEM_NUMBER counts from 1, so 0 is rejected and only logged.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ITEM_NUMBER.UshortValue > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 308;
                // Converted to a 0-based index: ITEM_NUMBER 3 removes itemList[2].
                ORDERBUILDER . removeItem ( (ITEM_NUMBER.IntValue - 1) ) ; 
                __context__.SourceCodeLine = 310;
                TEMP_ITEMS_COUNT = ORDERBUILDER.itemsCount ; 
                __context__.SourceCodeLine = 311;
                ORDER_STATUS . Value = ORDERBUILDER.orderStatus ; 
                __context__.SourceCodeLine = 313;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 315;
                    ushort __FN_FORSTART_VAL__1 = (ushort) ( 0 ) ;
                    ushort __FN_FOREND_VAL__1 = (ushort)( (TEMP_ITEMS_COUNT - 1) ) ;
                    int __FN_FORSTEP_VAL__1 = (int)1;
                    for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I >= __FN_FORSTART_VAL__1) && (I <= __FN_FOREND_VAL__1) ) : ( (I <= __FN_FORSTART_VAL__1) && (I >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 317;
                        ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ORDERBUILDER . itemList [ I ]  ) ; 
                        __context__.SourceCodeLine = 315;
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 321;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT < ITEMS_COUNT.Value))  ) ) 
                    { 
                    __context__.SourceCodeLine = 323;
                    ushort __FN_FORSTART_VAL__2 = TEMP_ITEMS_COUNT ;
                    ushort __FN_FOREND_VAL__2 = (ushort)( (ITEMS_COUNT.Value - 1) ) ;
                    int __FN_FORSTEP_VAL__2 = (int)1;
                    for ( I  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I >= __FN_FORSTART_VAL__2) && (I <= __FN_FOREND_VAL__2) ) : ( (I <= __FN_FORSTART_VAL__2) && (I >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 325;
                        ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 323;
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 329;
                ITEMS_COUNT . Value = TEMP_ITEMS_COUNT ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 333;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 334;
                // The value is cast to short before formatting, so an input of 65535 would print
                // as -1.
                Trace( "+++++ SIMPL+ LOG: Invalid Item Number: {0:d}", (short)ITEM_NUMBER.UshortValue) ; 
                __context__.SourceCodeLine = 335;
                Trace( "++++++++++++++++++++") ; 
                }
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArgs__); }
        return this;
        
    }
    
    /// <summary>
    /// Copies a single item, chosen by its 1-based ITEM_NUMBER, to TARGET_ITEM_DATA_STRING without
    /// changing the order or any other output.
    /// </summary>
    private object GET_ITEM_DATA_OnPush_4 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            __context__.SourceCodeLine = 343;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ITEM_NUMBER.UshortValue > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 345;
                // ITEM_NUMBER 1 reads itemList[0]; the list is read directly, without checking
                // itemsCount.
                TARGET_ITEM_DATA_STRING  .UpdateValue ( ORDERBUILDER . itemList [ (ITEM_NUMBER.UshortValue - 1) ]  ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 349;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 350;
                Trace( "+++++ SIMPL+ LOG: Invalid Item Number: {0:d}", (short)ITEM_NUMBER.UshortValue) ; 
                __context__.SourceCodeLine = 351;
                Trace( "++++++++++++++++++++") ; 
                }
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArgs__); }
        return this;
        
    }
    
    /// <summary>
    /// Runs whenever the manager reports a new status value for this order, including values that
    /// match no status handled here.
    /// </summary>
    private object ORDER_STATUS_FROM_MANAGER_OnChange_5 ( Object __EventInfo__ )
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArgs__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            
            ushort I = 0;
            
            ushort TEMP_ITEMS_COUNT = 0;
            
            __context__.SourceCodeLine = 360;
            // The manager's value is written to the builder first, so every status value reaches
            // the builder and ORDER_STATUS, whether or not it is handled below.
            ORDERBUILDER . orderStatus = ORDER_STATUS_FROM_MANAGER.UshortValue ; 
            __context__.SourceCodeLine = 362;
            // Only a completed or canceled order ends the edit session. Other statuses leave the
            // items in place.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusCompleted) ) || Functions.TestForTrue ( Functions.BoolToInt (ORDER_STATUS_FROM_MANAGER.UshortValue == ORDERBUILDER.StatusCanceled) ) )) ) ) 
                { 
                __context__.SourceCodeLine = 364;
                // Once the order is cleared, item slots from the new count up to the old
                // ITEMS_COUNT are blanked, so the panel shows no leftover items.
                ORDERBUILDER . clearOrder ( ) ; 
                __context__.SourceCodeLine = 367;
                TEMP_ITEMS_COUNT = ORDERBUILDER.itemsCount ; 
                __context__.SourceCodeLine = 369;
                // Only this blanking step is needed after clearing, since no items are left to
                // copy.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ITEMS_COUNT < ITEMS_COUNT.Value))  ) ) 
                    { 
                    __context__.SourceCodeLine = 371;
                    ushort __FN_FORSTART_VAL__1 = TEMP_ITEMS_COUNT ;
                    ushort __FN_FOREND_VAL__1 = (ushort)( (ITEMS_COUNT.Value - 1) ) ;
                    int __FN_FORSTEP_VAL__1 = (int)1;
                    for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I >= __FN_FORSTART_VAL__1) && (I <= __FN_FOREND_VAL__1) ) : ( (I <= __FN_FORSTART_VAL__1) && (I >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 373;
                        ITEMS_DATA_STRING [ (int)( (I + 1) ) ] . UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 371;
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 377;
                // Published after the blanking loop, which uses the old value as its end point.
                ITEMS_COUNT . Value = TEMP_ITEMS_COUNT ; 
                } 
            
            __context__.SourceCodeLine = 380;
            // Read back from the builder instead of copying the input, so any adjustment
            // clearOrder makes to the status is published.
            ORDER_STATUS . Value = ORDERBUILDER.orderStatus ; 
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArgs__); }
        return this;
        
    }
    
    /// <summary>
    /// SYSTEM CODE
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            // No startup work is done here; the builder is created in LogosSimplSharpInitialize,
            // and the handlers run only when a signal event arrives.
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        
    }
    
    /// <summary>
    /// INSTANTIATE SOCKETS
    /// </summary>
    public override void LogosSplusInitialize()
    {
        // Each signal is created with its number and then added to the base class list for its
        // type under the same number, so the two must match.
        _SplusNVRAM = new SplusNVRAM( this );
        
        CREATE_ORDER = new Crestron.Logos.SplusObjects.DigitalInput( CREATE_ORDER__DigitalInput__, this );
        m_DigitalInputList.Add( CREATE_ORDER__DigitalInput__, CREATE_ORDER );
        
        CANCEL_ORDER = new Crestron.Logos.SplusObjects.DigitalInput( CANCEL_ORDER__DigitalInput__, this );
        m_DigitalInputList.Add( CANCEL_ORDER__DigitalInput__, CANCEL_ORDER );
        
        ADD_ITEM = new Crestron.Logos.SplusObjects.DigitalInput( ADD_ITEM__DigitalInput__, this );
        m_DigitalInputList.Add( ADD_ITEM__DigitalInput__, ADD_ITEM );
        
        DELETE_ITEM = new Crestron.Logos.SplusObjects.DigitalInput( DELETE_ITEM__DigitalInput__, this );
        m_DigitalInputList.Add( DELETE_ITEM__DigitalInput__, DELETE_ITEM );
        
        GET_ITEM_DATA = new Crestron.Logos.SplusObjects.DigitalInput( GET_ITEM_DATA__DigitalInput__, this );
        m_DigitalInputList.Add( GET_ITEM_DATA__DigitalInput__, GET_ITEM_DATA );
        
        ITEM_NUMBER = new Crestron.Logos.SplusObjects.AnalogInput( ITEM_NUMBER__AnalogSerialInput__, this );
        m_AnalogInputList.Add( ITEM_NUMBER__AnalogSerialInput__, ITEM_NUMBER );
        
        ORDER_STATUS_FROM_MANAGER = new Crestron.Logos.SplusObjects.AnalogInput( ORDER_STATUS_FROM_MANAGER__AnalogSerialInput__, this );
        m_AnalogInputList.Add( ORDER_STATUS_FROM_MANAGER__AnalogSerialInput__, ORDER_STATUS_FROM_MANAGER );
        
        ITEMS_COUNT = new Crestron.Logos.SplusObjects.AnalogOutput( ITEMS_COUNT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ITEMS_COUNT__AnalogSerialOutput__, ITEMS_COUNT );
        
        ORDER_STATUS = new Crestron.Logos.SplusObjects.AnalogOutput( ORDER_STATUS__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ORDER_STATUS__AnalogSerialOutput__, ORDER_STATUS );
        
        // The room and order ID inputs hold at most 10 characters each.
        ROOM_ID = new Crestron.Logos.SplusObjects.StringInput( ROOM_ID__AnalogSerialInput__, 10, this );
        m_StringInputList.Add( ROOM_ID__AnalogSerialInput__, ROOM_ID );
        
        ORDER_ID = new Crestron.Logos.SplusObjects.StringInput( ORDER_ID__AnalogSerialInput__, 10, this );
        m_StringInputList.Add( ORDER_ID__AnalogSerialInput__, ORDER_ID );
        
        // One item's text may be up to 100 characters.
        ITEM_DATA_STRING = new Crestron.Logos.SplusObjects.StringInput( ITEM_DATA_STRING__AnalogSerialInput__, 100, this );
        m_StringInputList.Add( ITEM_DATA_STRING__AnalogSerialInput__, ITEM_DATA_STRING );
        
        TARGET_ITEM_DATA_STRING = new Crestron.Logos.SplusObjects.StringOutput( TARGET_ITEM_DATA_STRING__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TARGET_ITEM_DATA_STRING__AnalogSerialOutput__, TARGET_ITEM_DATA_STRING );
        
        ORDER_DATA_STRING = new Crestron.Logos.SplusObjects.StringOutput( ORDER_DATA_STRING__AnalogSerialOutput__, this );
        m_StringOutputList.Add( ORDER_DATA_STRING__AnalogSerialOutput__, ORDER_DATA_STRING );
        
        // Slots are filled from index 1 to match the 1-based indexing the handlers use, with
        // signal numbers from 4 through 33.
        ITEMS_DATA_STRING = new InOutArray<StringOutput>( 30, this );
        for( uint i = 0; i < 30; i++ )
        {
            ITEMS_DATA_STRING[i+1] = new Crestron.Logos.SplusObjects.StringOutput( ITEMS_DATA_STRING__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ITEMS_DATA_STRING__AnalogSerialOutput__ + i, ITEMS_DATA_STRING[i+1] );
        }
        
        
        // Five handlers run on a digital push, and the status handler runs on every analog change
        // of ORDER_STATUS_FROM_MANAGER.
        CREATE_ORDER.OnDigitalPush.Add( new InputChangeHandlerWrapper( CREATE_ORDER_OnPush_0, false ) );
        CANCEL_ORDER.OnDigitalPush.Add( new InputChangeHandlerWrapper( CANCEL_ORDER_OnPush_1, false ) );
        ADD_ITEM.OnDigitalPush.Add( new InputChangeHandlerWrapper( ADD_ITEM_OnPush_2, false ) );
        DELETE_ITEM.OnDigitalPush.Add( new InputChangeHandlerWrapper( DELETE_ITEM_OnPush_3, false ) );
        GET_ITEM_DATA.OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_ITEM_DATA_OnPush_4, false ) );
        ORDER_STATUS_FROM_MANAGER.OnAnalogChange.Add( new InputChangeHandlerWrapper( ORDER_STATUS_FROM_MANAGER_OnChange_5, false ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        // The empty NVRAM structure is passed to the base class after its attribute list is
        // filled.
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// INITIALIZE SOCKETS
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        // The builder is created here and not in LogosSplusInitialize, so any handler that runs
        // before this point would find ORDERBUILDER null.
        ORDERBUILDER  = new Crestron.OrderingSystemEngine.OrderBuilder();
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding to the base class and does no
    /// setup of its own.
    /// </summary>
    public UserModuleClass_ORDERING_SYSTEM_ORDER_BUILDER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, an integer result instead of a bool.
    /// </summary>
    public int IsNull( object obj ) { if ( obj == null ) return 1; return 0; }
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base ( __caller__ ){}
        
        
    }
    
    /// <summary>
    /// Wrapper that turns the boolean results of the event methods into 1 or 0.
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
    /// Wrapper that turns the boolean result of WaitForMutex into 1 or 0.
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
