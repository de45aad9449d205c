/*
 * Keeps a list of orders in an OrdersManager engine object and mirrors it onto 30 serial outputs
 * for a control program. Newline-terminated text arriving on ORDER_DATA_STRING is split into
 * lines. A line containing ":S" that parses to a canceled status cancels an order by ID, and any
 * line without ":S" is added as a new order. Digital pushes act on the order chosen by the 1-based
 * ORDER_NUMBER input: they fetch its text, set its status or remove it. After an add, cancel or
 * remove, the handler copies orderList into slots 1 onward, blanks slots left over from the
 * previous ORDERS_COUNT, publishes the new count and pulses ORDERS_UPDATED.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_ORDERING_SYSTEM_ORDERS_MANAGER_PROCESSOR_V1_0
{
    /// <summary>
    /// All handlers share the ORDERSMANAGER engine and the DATABUFFER line buffer. The ORDERS_COUNT
    /// output also serves as the only record of how many ORDERS_DATA_STRING slots currently hold
    /// text, so every refresh reads it before overwriting it.
    /// </summary>
    public class UserModuleClass_ORDERING_SYSTEM_ORDERS_MANAGER_PROCESSOR_V1_0 : Crestron.Logos.SplusObjects.SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        /// <summary>
        /// Wraps CEvent so that each call reports its boolean result as 1 or 0.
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
        /// Wraps CMutex so that WaitForMutex reports its boolean result as 1 or 0.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// Hands one line of order text to the engine and, if the engine accepts it, republishes
        /// the whole list. On success it fills slots from orderList, then blanks the slots above
        /// the new count up to the old ORDERS_COUNT, updates the count and pulses ORDERS_UPDATED.
        /// On failure it only writes a trace, and the outputs keep their previous values.
        /// </summary>
        private void ADDORDER (  SplusExecutionContext __context__, CrestronString ORDERDATA ) 
            { 
            ushort LOOP = 0;
            ushort RETURN = 0;
            ushort ORDERSCOUNT = 0;
            
            
            __context__.SourceCodeLine = 160;
            // The engine's result is cast to ushort, so the failure branch below is reached only
            // when the cast value is 0.
            RETURN = (ushort) (ORDERSMANAGER.addOrder( ORDERDATA .ToString() )) ; 
            __context__.SourceCodeLine = 162;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (RETURN > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 164;
                ORDERSCOUNT = ORDERSMANAGER.ordersCount ; 
                __context__.SourceCodeLine = 166;
                // The guard matters because with ORDERSCOUNT at 0 the end value ORDERSCOUNT - 1
                // would wrap to 65535 as a ushort. Skipping the loop leaves the second loop to
                // blank every previously filled slot.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT > 0))  ) ) 
                    {
                    __context__.SourceCodeLine = 168;
                    ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                    ushort __FN_FOREND_VAL__1 = (ushort)(ORDERSCOUNT - 1); 
                    int __FN_FORSTEP_VAL__1 = (int)1; 
                    // orderList is indexed from 0 while the InOutArray is indexed from 1, hence
                    // LOOP + 1. With ordersCount 3, slots 1, 2 and 3 receive indices 0, 1 and 2.
                    for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 170;
                        ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                        __context__.SourceCodeLine = 168;
                        } 
                    
                    }
                
                __context__.SourceCodeLine = 174;
                // Stale text remains in slots above the new count. With an old ORDERS_COUNT of 5
                // and a new count of 3, LOOP runs 3 to 4 and blanks slots 4 and 5. This must run
                // before ORDERS_COUNT is overwritten, because the old value is the only bound. The
                // strict less-than check also keeps ORDERS_COUNT.Value - 1 from wrapping.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT < ORDERS_COUNT  .Value))  ) ) 
                    {
                    __context__.SourceCodeLine = 176;
                    ushort __FN_FORSTART_VAL__2 = ORDERSCOUNT;
                    ushort __FN_FOREND_VAL__2 = (ushort)(ORDERS_COUNT  .Value - 1); 
                    int __FN_FORSTEP_VAL__2 = (int)1; 
                    for (LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__2) && (LOOP  <= __FN_FOREND_VAL__2))  : ((LOOP  <= __FN_FORSTART_VAL__2) && (LOOP  >= __FN_FOREND_VAL__2)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 178;
                        ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 176;
                        } 
                    
                    }
                
                __context__.SourceCodeLine = 182;
                // Published only after both loops, since the second loop reads the old value of
                // this output.
                ORDERS_COUNT . Value = ORDERSCOUNT ; 
                __context__.SourceCodeLine = 185;
                // Raises ORDERS_UPDATED briefly and drops it again, giving one edge per refresh of
                // the slots and count.
                Functions.Pulse ( 50, ORDERS_UPDATED ) ; 
                }
            
            else 
                { 
                __context__.SourceCodeLine = 189;
                // Failures are reported only through trace output; the outputs keep their previous
                // values.
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 190;
                Trace( "+++++ SIMPL+ LOG: Error: Failed to Add Order: {0:d}", (short)RETURN) ; 
                __context__.SourceCodeLine = 191;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            }
            
        /// <summary>
        /// Cancels an order by its ID string and, if the engine accepts it, performs the same
        /// refresh as ADDORDER. ordersCount is re-read from the engine rather than assumed, so the
        /// slot copy and blanking follow whatever length the engine now reports.
        /// </summary>
        private void CANCELORDER (  SplusExecutionContext __context__, CrestronString ORDERID ) 
            { 
            ushort LOOP = 0;
            ushort RETURN = 0;
            ushort ORDERSCOUNT = 0;
            
            
            __context__.SourceCodeLine = 201;
            // An empty ID goes straight to the invalid-ID trace without calling the engine.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Length( ORDERID ) > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 203;
                // As with addOrder, only a result that casts to 0 as a ushort is treated as
                // failure.
                RETURN = (ushort) (ORDERSMANAGER.cancelOrder( ORDERID .ToString() )) ; 
                __context__.SourceCodeLine = 205;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (RETURN > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 207;
                    ORDERSCOUNT = ORDERSMANAGER.ordersCount ; 
                    __context__.SourceCodeLine = 209;
                    // Guards against ORDERSCOUNT - 1 wrapping to 65535 when the engine reports no
                    // orders.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT > 0))  ) ) 
                        {
                        __context__.SourceCodeLine = 211;
                        ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                        ushort __FN_FOREND_VAL__1 = (ushort)(ORDERSCOUNT - 1); 
                        int __FN_FORSTEP_VAL__1 = (int)1; 
                        for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                            { 
                            __context__.SourceCodeLine = 213;
                            ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                            __context__.SourceCodeLine = 211;
                            } 
                        
                        }
                    
                    __context__.SourceCodeLine = 217;
                    // Blanks slots between the new count and the previous ORDERS_COUNT, which is
                    // still unchanged at this point.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT < ORDERS_COUNT  .Value))  ) ) 
                        {
                        __context__.SourceCodeLine = 219;
                        ushort __FN_FORSTART_VAL__2 = ORDERSCOUNT;
                        ushort __FN_FOREND_VAL__2 = (ushort)(ORDERS_COUNT  .Value - 1); 
                        int __FN_FORSTEP_VAL__2 = (int)1; 
                        for (LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__2) && (LOOP  <= __FN_FOREND_VAL__2))  : ((LOOP  <= __FN_FORSTART_VAL__2) && (LOOP  >= __FN_FOREND_VAL__2)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                            { 
                            __context__.SourceCodeLine = 221;
                            ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ""  ) ; 
                            __context__.SourceCodeLine = 219;
                            } 
                        
                        }
                    
                    __context__.SourceCodeLine = 225;
                    // The count is updated only after both loops have used its previous value.
                    ORDERS_COUNT . Value = ORDERSCOUNT ; 
                    __context__.SourceCodeLine = 227;
                    Functions.Pulse ( 50, ORDERS_UPDATED ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 231;
                    Trace( "++++++++++++++++++++") ; 
                    __context__.SourceCodeLine = 232;
                    Trace( "+++++ SIMPL+ LOG: Error: Failed to Cancel Order: {0:d}", (short)RETURN) ; 
                    __context__.SourceCodeLine = 233;
                    Trace( "++++++++++++++++++++") ; 
                    } 
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 238;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 239;
                // The empty ID is printed as is, so the trace shows nothing between the colon and
                // the line end.
                Trace( "+++++ SIMPL+ LOG: Error: Invalid Order ID: {0}", ORDERID ) ; 
                __context__.SourceCodeLine = 240;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            }
            
        /// <summary>
        /// Removes the order at ORDER_NUMBER, but only when its status is canceled. The status is
        /// read from TARGET_ORDER_DATA_STRING, which is the text GET_ORDER_DATA last published, not
        /// from orderList. GET_ORDER_DATA must therefore be pushed for the same ORDER_NUMBER first;
        /// otherwise the check runs on whatever text that output last held.
        /// </summary>
        object REMOVE_ORDER_OnPush_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
            // Obtains the execution context for this event. Any exception in the body goes to
            // ObjectCatchHandler, and ObjectFinallyHandler runs on every exit with the same event
            // args.
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                 ushort LOOP = 0;
                 ushort RETURN = 0;
                 ushort STATUS = 0;
                 ushort ORDERSCOUNT = 0;
                
                
                __context__.SourceCodeLine = 276;
                // ORDER_NUMBER is 1-based, and 0 is rejected with a trace.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 278;
                    // This call sets the engine's targetOrderStatus, which is read on the next
                    // step, so it must come first.
                    ORDERSMANAGER . extractOrderData ( TARGET_ORDER_DATA_STRING .ToString() ) ; 
                    __context__.SourceCodeLine = 281;
                    STATUS = (ushort) (ORDERSMANAGER.targetOrderStatus) ; 
                    __context__.SourceCodeLine = 284;
                    // Any status other than StatusCanceled falls to the trace that refuses the
                    // removal.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (STATUS == ORDERSMANAGER.StatusCanceled))  ) ) 
                        { 
                        __context__.SourceCodeLine = 286;
                        // Converts to a 0-based index; ORDER_NUMBER 4 removes orderList index 3,
                        // which is shown in slot 4.
                        RETURN = (ushort) (ORDERSMANAGER.removeOrder( (int)(ORDER_NUMBER.IntValue - 1) )) ; 
                        __context__.SourceCodeLine = 288;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (RETURN > 0))  ) ) 
                            { 
                            __context__.SourceCodeLine = 290;
                            ORDERSCOUNT = ORDERSMANAGER.ordersCount ; 
                            __context__.SourceCodeLine = 292;
                            // Guards against ORDERSCOUNT - 1 wrapping when removal leaves the list
                            // empty.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT > 0))  ) ) 
                                {
                                __context__.SourceCodeLine = 294;
                                ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                                ushort __FN_FOREND_VAL__1 = (ushort)(ORDERSCOUNT - 1); 
                                int __FN_FORSTEP_VAL__1 = (int)1; 
                                for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                                    { 
                                    __context__.SourceCodeLine = 296;
                                    ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                                    __context__.SourceCodeLine = 294;
                                    } 
                                
                                }
                            
                            __context__.SourceCodeLine = 300;
                            // After a successful removal the count normally drops. For example,
                            // going from 4 to 3 blanks slot 4 (LOOP 3).
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT < ORDERS_COUNT  .Value))  ) ) 
                                {
                                __context__.SourceCodeLine = 302;
                                ushort __FN_FORSTART_VAL__2 = ORDERSCOUNT;
                                ushort __FN_FOREND_VAL__2 = (ushort)(ORDERS_COUNT  .Value - 1); 
                                int __FN_FORSTEP_VAL__2 = (int)1; 
                                for (LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__2) && (LOOP  <= __FN_FOREND_VAL__2))  : ((LOOP  <= __FN_FORSTART_VAL__2) && (LOOP  >= __FN_FOREND_VAL__2)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                                    { 
                                    __context__.SourceCodeLine = 304;
                                    ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ""  ) ; 
                                    __context__.SourceCodeLine = 302;
                                    } 
                                
                                }
                            
                            __context__.SourceCodeLine = 308;
                            ORDERS_COUNT . Value = ORDERSCOUNT ; 
                            __context__.SourceCodeLine = 310;
                            // Signals that the slots and count were refreshed after the removal.
                            Functions.Pulse ( 50, ORDERS_UPDATED ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 314;
                            Trace( "++++++++++++++++++++") ; 
                            __context__.SourceCodeLine = 315;
                            Trace( "+++++ SIMPL+ LOG: Error: Failed to remove order: {0:d}", (short)RETURN) ; 
                            __context__.SourceCodeLine = 316;
                            Trace( "++++++++++++++++++++") ; 
                            } 
                        
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 321;
                        Trace( "++++++++++++++++++++") ; 
                        __context__.SourceCodeLine = 322;
                        Trace( "+++++ SIMPL+ LOG: Error: Failed to remove order, only cancled orders can be removed") ; 
                        __context__.SourceCodeLine = 323;
                        Trace( "++++++++++++++++++++") ; 
                        } 
                    
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 328;
                    Trace( "++++++++++++++++++++") ; 
                    __context__.SourceCodeLine = 329;
                    Trace( "+++++ SIMPL+ LOG: Error: Invalid Order Number: {0:d}", (short)ORDER_NUMBER .UshortValue) ; 
                    __context__.SourceCodeLine = 330;
                    Trace( "++++++++++++++++++++") ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Sets the selected order to StatusPreparing and rewrites slots 1 to ORDERS_COUNT from
    /// orderList. The count is not re-read and ORDERS_UPDATED is not pulsed, so only slot text
    /// changes.
    /// </summary>
    object SET_ORDER_STATUS_PREPARING_OnPush_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort LOOP = 0;
            
            
            __context__.SourceCodeLine = 338;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 340;
                // ORDER_NUMBER 2 updates orderList index 2 - 1 = 1.
                ORDERSMANAGER . updateOrderStatus ( (int)(ORDER_NUMBER.IntValue - 1), (int)ORDERSMANAGER.StatusPreparing ) ; 
                __context__.SourceCodeLine = 342;
                // The bound is the last published count, and the guard keeps ORDERS_COUNT.Value -
                // 1 from wrapping when it is 0.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERS_COUNT  .Value > 0))  ) ) 
                    {
                    __context__.SourceCodeLine = 344;
                    ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                    ushort __FN_FOREND_VAL__1 = (ushort)(ORDERS_COUNT  .Value - 1); 
                    int __FN_FORSTEP_VAL__1 = (int)1; 
                    // Writes index LOOP to slot LOOP + 1, for example index 0 to slot 1.
                    for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 346;
                        ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                        __context__.SourceCodeLine = 344;
                        } 
                    
                    }
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 352;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 353;
                Trace( "+++++ SIMPL+ LOG: Error: Invalid Order Number: {0:d}", (short)ORDER_NUMBER .UshortValue) ; 
                __context__.SourceCodeLine = 354;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// Sets the selected order to StatusOnTheWay and rewrites the slots in the same way as the
/// preparing handler. It neither changes the published count nor pulses ORDERS_UPDATED.
/// </summary>
object SET_ORDER_STATUS_ON_THE_WAY_OnPush_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort LOOP = 0;
        
        
        __context__.SourceCodeLine = 362;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue > 0))  ) ) 
            { 
            __context__.SourceCodeLine = 364;
            // Zero-based index, so ORDER_NUMBER 1 targets orderList index 0.
            ORDERSMANAGER . updateOrderStatus ( (int)(ORDER_NUMBER.IntValue - 1), (int)ORDERSMANAGER.StatusOnTheWay ) ; 
            __context__.SourceCodeLine = 366;
            // Uses the previous ORDERS_COUNT because a status change alone does not trigger a
            // re-read of ordersCount.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERS_COUNT  .Value > 0))  ) ) 
                {
                __context__.SourceCodeLine = 368;
                ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                ushort __FN_FOREND_VAL__1 = (ushort)(ORDERS_COUNT  .Value - 1); 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 370;
                    ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                    __context__.SourceCodeLine = 368;
                    } 
                
                }
            
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 376;
            Trace( "++++++++++++++++++++") ; 
            __context__.SourceCodeLine = 377;
            Trace( "+++++ SIMPL+ LOG: Error: Invalid Order Number: {0:d}", (short)ORDER_NUMBER .UshortValue) ; 
            __context__.SourceCodeLine = 378;
            Trace( "++++++++++++++++++++") ; 
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Marks the selected order completed and publishes the list with that status. It then removes the
/// same order and runs the full refresh: slot copy, blanking, new count and ORDERS_UPDATED pulse.
/// The refresh happens only if removal succeeds; if removal fails, the completed status remains
/// visible in the slots.
/// </summary>
object SET_ORDER_STATUS_COMPLETED_OnPush_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort LOOP = 0;
        ushort RETURN = 0;
        ushort ORDERSCOUNT = 0;
        
        
        __context__.SourceCodeLine = 388;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue > 0))  ) ) 
            { 
            __context__.SourceCodeLine = 390;
            // The status update is made before removal, so the first copy loop briefly shows the
            // completed order in its slot.
            ORDERSMANAGER . updateOrderStatus ( (int)(ORDER_NUMBER.IntValue - 1), (int)ORDERSMANAGER.StatusCompleted ) ; 
            __context__.SourceCodeLine = 392;
            // Bounded by the count published before this event; the guard prevents the 0 - 1 wrap.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERS_COUNT  .Value > 0))  ) ) 
                {
                __context__.SourceCodeLine = 394;
                ushort __FN_FORSTART_VAL__1 = (ushort) (0);
                ushort __FN_FOREND_VAL__1 = (ushort)(ORDERS_COUNT  .Value - 1); 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for (LOOP  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__1) && (LOOP  <= __FN_FOREND_VAL__1))  : ((LOOP  <= __FN_FORSTART_VAL__1) && (LOOP  >= __FN_FOREND_VAL__1)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 396;
                    ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                    __context__.SourceCodeLine = 394;
                    } 
                
                }
            
            __context__.SourceCodeLine = 400;
            // Removes the order at the same 0-based index that was just marked completed;
            // ORDER_NUMBER 3 removes index 2.
            RETURN = (ushort) (ORDERSMANAGER.removeOrder( (int)(ORDER_NUMBER.IntValue - 1) )) ; 
            __context__.SourceCodeLine = 402;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (RETURN > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 404;
                ORDERSCOUNT = ORDERSMANAGER.ordersCount ; 
                __context__.SourceCodeLine = 406;
                // Skips the copy when the removal emptied the list, since ORDERSCOUNT - 1 would
                // wrap to 65535.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT > 0))  ) ) 
                    {
                    __context__.SourceCodeLine = 408;
                    ushort __FN_FORSTART_VAL__2 = (ushort) (0);
                    ushort __FN_FOREND_VAL__2 = (ushort)(ORDERSCOUNT - 1); 
                    int __FN_FORSTEP_VAL__2 = (int)1; 
                    for (LOOP  = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__2) && (LOOP  <= __FN_FOREND_VAL__2))  : ((LOOP  <= __FN_FORSTART_VAL__2) && (LOOP  >= __FN_FOREND_VAL__2)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 410;
                        ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ORDERSMANAGER.orderList[ (int)LOOP ]  ) ; 
                        __context__.SourceCodeLine = 408;
                        } 
                    
                    }
                
                __context__.SourceCodeLine = 414;
                // Example: a previous count of 3 and a new count of 2 blanks slot 3.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSCOUNT < ORDERS_COUNT  .Value))  ) ) 
                    {
                    __context__.SourceCodeLine = 416;
                    ushort __FN_FORSTART_VAL__3 = ORDERSCOUNT;
                    ushort __FN_FOREND_VAL__3 = (ushort)(ORDERS_COUNT  .Value - 1); 
                    int __FN_FORSTEP_VAL__3 = (int)1; 
                    for (LOOP  = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ((LOOP  >= __FN_FORSTART_VAL__3) && (LOOP  <= __FN_FOREND_VAL__3))  : ((LOOP  <= __FN_FORSTART_VAL__3) && (LOOP  >= __FN_FOREND_VAL__3)) ; LOOP  += (ushort)__FN_FORSTEP_VAL__3) 
                        { 
                        __context__.SourceCodeLine = 418;
                        ORDERS_DATA_STRING [ (int)(LOOP + 1)]  .UpdateValue ( ""  ) ; 
                        __context__.SourceCodeLine = 416;
                        } 
                    
                    }
                
                __context__.SourceCodeLine = 422;
                // Written after the blanking loop, which needed the old value.
                ORDERS_COUNT . Value = ORDERSCOUNT ; 
                __context__.SourceCodeLine = 424;
                Functions.Pulse ( 50, ORDERS_UPDATED ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 428;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 429;
                Trace( "+++++ SIMPL+ LOG: Error: Failed to remove Order: {0:d}", (short)RETURN) ; 
                __context__.SourceCodeLine = 430;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 435;
            Trace( "++++++++++++++++++++") ; 
            __context__.SourceCodeLine = 436;
            Trace( "+++++ SIMPL+ LOG: Error: Invalid Order Number: {0:d}", (short)ORDER_NUMBER .UshortValue) ; 
            __context__.SourceCodeLine = 437;
            Trace( "++++++++++++++++++++") ; 
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Publishes the text of the order at ORDER_NUMBER on TARGET_ORDER_DATA_STRING; 0 clears that
/// output. This is the text REMOVE_ORDER later parses for its status check.
/// </summary>
object GET_ORDER_DATA_OnPush_4 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 445;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue > 0))  ) ) 
            { 
            __context__.SourceCodeLine = 447;
            // ORDER_NUMBER 5 publishes orderList index 4.
            TARGET_ORDER_DATA_STRING  .UpdateValue ( ORDERSMANAGER.orderList[ (int)(ORDER_NUMBER.UshortValue - 1) ]  ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 449;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDER_NUMBER . UshortValue == 0))  ) ) 
                { 
                __context__.SourceCodeLine = 451;
                // Clearing the output leaves REMOVE_ORDER an empty string to parse until another
                // order is fetched.
                TARGET_ORDER_DATA_STRING  .UpdateValue ( ""  ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 455;
                Trace( "++++++++++++++++++++") ; 
                __context__.SourceCodeLine = 456;
                Trace( "+++++ SIMPL+ LOG: Error: Invalid Order Number: {0:d}", (short)ORDER_NUMBER .UshortValue) ; 
                __context__.SourceCodeLine = 457;
                Trace( "++++++++++++++++++++") ; 
                } 
            
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Collects incoming serial text into DATABUFFER and processes every complete newline-terminated
/// line in arrival order. Each line is either a status line, where only a canceled status triggers
/// CANCELORDER, or new order data passed to ADDORDER. Text after the last newline stays buffered
/// for the next change event.
/// </summary>
object ORDER_DATA_STRING_OnChange_5 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        CrestronString DATASTRING;
        // Holds one extracted line, up to 250 characters.
        DATASTRING  = new CrestronString( (CrestronStringEncoding.eEncodingANSI), 250, this );
        
        ushort BUFFERPOS = 0;
        CrestronString TEMPID;
        // Receives the order ID reported by the engine, with a capacity of 10 characters.
        TEMPID  = new CrestronString( (CrestronStringEncoding.eEncodingANSI), 10, this );
        
        ushort ORDERSTATUS = 0;
        
        
        __context__.SourceCodeLine = 477;
        // Appends the new input to any partial line left from earlier events.
        DATABUFFER  .UpdateValue ( DATABUFFER + ORDER_DATA_STRING  ) ; 
        __context__.SourceCodeLine = 478;
        // Emptied so the same text is not appended again on the next change.
        Functions.ClearBuffer ( ORDER_DATA_STRING ) ; 
        __context__.SourceCodeLine = 480;
        // Find returns the 1-based position of the newline, or 0 when there is none, which ends
        // the loop.
        while ( Functions.TestForTrue  ( ( Functions.Find( "\n" , DATABUFFER ))  ) ) 
            { 
            __context__.SourceCodeLine = 482;
            BUFFERPOS = (ushort) (Functions.Find( "\n" , DATABUFFER )) ; 
            __context__.SourceCodeLine = 484;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (BUFFERPOS > 0))  ) ) 
                { 
                __context__.SourceCodeLine = 486;
                // Cuts the first BUFFERPOS characters, newline included, out of DATABUFFER. For
                // example, "A1\nB" gives a DATASTRING of "A1\n" and leaves "B" buffered.
                DATASTRING  .UpdateValue ( Functions.Remove ( (int)BUFFERPOS , DATABUFFER)  ) ; 
                __context__.SourceCodeLine = 489;
                // Keeps all but the last character, dropping the newline: "A1\n" becomes "A1", and
                // a bare "\n" becomes an empty string.
                DATASTRING  .UpdateValue ( Functions.Remove ( (Functions.Length( DATASTRING ) - 1) , DATASTRING )  ) ; 
                __context__.SourceCodeLine = 491;
                // A line containing ":S" is treated as a status report, not a new order.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Find( ":S" , DATASTRING ) > 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 493;
                    // Parses the line into the engine's targetOrderID and targetOrderStatus, which
                    // the next two steps read.
                    ORDERSMANAGER . extractOrderData ( DATASTRING .ToString() ) ; 
                    __context__.SourceCodeLine = 496;
                    TEMPID  .UpdateValue ( ORDERSMANAGER . targetOrderID ) ; 
                    __context__.SourceCodeLine = 497;
                    ORDERSTATUS = (ushort) (ORDERSMANAGER.targetOrderStatus) ; 
                    __context__.SourceCodeLine = 499;
                    // Status lines with any status other than canceled are dropped without action.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ORDERSTATUS == ORDERSMANAGER.StatusCanceled))  ) ) 
                        { 
                        __context__.SourceCodeLine = 501;
                        CANCELORDER (  __context__ , TEMPID) ; 
                        } 
                    
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 506;
                    // Every line without ":S" is sent to the engine as new order data, including
                    // an empty line produced by a bare newline.
                    ADDORDER (  __context__ , DATASTRING) ; 
                    } 
                
                } 
            
            // The loop repeats until no newline remains, so several lines arriving in one change
            // are each handled in turn.
            __context__.SourceCodeLine = 480;
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Runs at start-up: it empties the line buffer and activates the engine's license with the two
/// string parameters. The engine's result is shown on MODULE_ACTIVATED.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 558;
        // Starts parsing with no partial line carried over.
        DATABUFFER  .UpdateValue ( ""  ) ; 
        __context__.SourceCodeLine = 563;
        // The engine's result is cast to ushort and drives the digital output, so any nonzero cast
        // value sets it high.
        MODULE_ACTIVATED . Value = (ushort) ( ORDERSMANAGER.ActivateLicense( LICENSE_KEY .ToString(), ACTIVATION_KEY .ToString()) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    }
    
    
/// <summary>
/// Creates every input, output and parameter object and registers each under its index constant,
/// then binds the push and change handlers. The index constants must match the entries in the lists
/// they are added to.
/// </summary>
public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        // DATABUFFER can hold up to 3000 characters of unprocessed input.
        DATABUFFER  = new CrestronString( (CrestronStringEncoding.eEncodingANSI), 3000, this );
        
        GET_ORDER_DATA = new Crestron.Logos.SplusObjects.DigitalInput( GET_ORDER_DATA__DigitalInput__, this );
        m_DigitalInputList.Add( GET_ORDER_DATA__DigitalInput__, GET_ORDER_DATA );
        
        SET_ORDER_STATUS_PREPARING = new Crestron.Logos.SplusObjects.DigitalInput( SET_ORDER_STATUS_PREPARING__DigitalInput__, this );
        m_DigitalInputList.Add( SET_ORDER_STATUS_PREPARING__DigitalInput__, SET_ORDER_STATUS_PREPARING );
        
        SET_ORDER_STATUS_ON_THE_WAY = new Crestron.Logos.SplusObjects.DigitalInput( SET_ORDER_STATUS_ON_THE_WAY__DigitalInput__, this );
        m_DigitalInputList.Add( SET_ORDER_STATUS_ON_THE_WAY__DigitalInput__, SET_ORDER_STATUS_ON_THE_WAY );
        
        SET_ORDER_STATUS_COMPLETED = new Crestron.Logos.SplusObjects.DigitalInput( SET_ORDER_STATUS_COMPLETED__DigitalInput__, this );
        m_DigitalInputList.Add( SET_ORDER_STATUS_COMPLETED__DigitalInput__, SET_ORDER_STATUS_COMPLETED );
        
        REMOVE_ORDER = new Crestron.Logos.SplusObjects.DigitalInput( REMOVE_ORDER__DigitalInput__, this );
        m_DigitalInputList.Add( REMOVE_ORDER__DigitalInput__, REMOVE_ORDER );
        
        ORDERS_UPDATED = new Crestron.Logos.SplusObjects.DigitalOutput( ORDERS_UPDATED__DigitalOutput__, this );
        m_DigitalOutputList.Add( ORDERS_UPDATED__DigitalOutput__, ORDERS_UPDATED );
        
        MODULE_ACTIVATED = new Crestron.Logos.SplusObjects.DigitalOutput( MODULE_ACTIVATED__DigitalOutput__, this );
        m_DigitalOutputList.Add( MODULE_ACTIVATED__DigitalOutput__, MODULE_ACTIVATED );
        
        ORDER_NUMBER = new Crestron.Logos.SplusObjects.AnalogInput( ORDER_NUMBER__AnalogSerialInput__, this );
        m_AnalogInputList.Add( ORDER_NUMBER__AnalogSerialInput__, ORDER_NUMBER );
        
        ORDERS_COUNT = new Crestron.Logos.SplusObjects.AnalogOutput( ORDERS_COUNT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ORDERS_COUNT__AnalogSerialOutput__, ORDERS_COUNT );
        
        TARGET_ORDER_DATA_STRING = new Crestron.Logos.SplusObjects.StringOutput( TARGET_ORDER_DATA_STRING__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TARGET_ORDER_DATA_STRING__AnalogSerialOutput__, TARGET_ORDER_DATA_STRING );
        
        
        // Creates 30 slots at array positions 1 to 30. Output indices run from 2 to 31, continuing
        // after ORDERS_COUNT at 0 and TARGET_ORDER_DATA_STRING at 1.
        ORDERS_DATA_STRING = new InOutArray<StringOutput>( 30, this );
        for( uint i = 0; i < 30; i++ )
        {
            ORDERS_DATA_STRING[i+1] = new Crestron.Logos.SplusObjects.StringOutput( ORDERS_DATA_STRING__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( ORDERS_DATA_STRING__AnalogSerialOutput__ + i, ORDERS_DATA_STRING[i+1] );
        }
        
        // Buffered serial input with a capacity of 250 characters, which
        // ORDER_DATA_STRING_OnChange_5 drains on each change.
        ORDER_DATA_STRING = new Crestron.Logos.SplusObjects.BufferInput( ORDER_DATA_STRING__AnalogSerialInput__, 250, this );
        m_StringInputList.Add( ORDER_DATA_STRING__AnalogSerialInput__, ORDER_DATA_STRING );
        
        LICENSE_KEY = new Crestron.Logos.SplusObjects.StringParameter( LICENSE_KEY__Parameter__, this );
        m_ParameterList.Add( LICENSE_KEY__Parameter__, LICENSE_KEY );
        
        ACTIVATION_KEY = new Crestron.Logos.SplusObjects.StringParameter( ACTIVATION_KEY__Parameter__, this );
        m_ParameterList.Add( ACTIVATION_KEY__Parameter__, ACTIVATION_KEY );
        
        
        // Each digital input triggers only on a push, and the order-data input triggers on each
        // serial change.
        REMOVE_ORDER.OnDigitalPush.Add( new InputChangeHandlerWrapper( REMOVE_ORDER_OnPush_0, false ) );
        SET_ORDER_STATUS_PREPARING.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_ORDER_STATUS_PREPARING_OnPush_1, false ) );
        SET_ORDER_STATUS_ON_THE_WAY.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_ORDER_STATUS_ON_THE_WAY_OnPush_2, false ) );
        SET_ORDER_STATUS_COMPLETED.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_ORDER_STATUS_COMPLETED_OnPush_3, false ) );
        GET_ORDER_DATA.OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_ORDER_DATA_OnPush_4, false ) );
        ORDER_DATA_STRING.OnSerialChange.Add( new InputChangeHandlerWrapper( ORDER_DATA_STRING_OnChange_5, false ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    /// <summary>
    /// Creates the engine that every handler dereferences; it must exist before any handler or
    /// FunctionMain runs.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        ORDERSMANAGER  = new Crestron.OrderingSystemEngine.OrdersManager();
        
        
    }
    
    public UserModuleClass_ORDERING_SYSTEM_ORDERS_MANAGER_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Reports null as 1 and anything else as 0.
    /// </summary>
    public int IsNull( object obj )
    {
        return (obj == null) ? 1 : 0;
    }
    
    
    /// <summary>
    /// Digital inputs and outputs are numbered separately, each starting at 0.
    /// </summary>
    const uint GET_ORDER_DATA__DigitalInput__ = 0;
    const uint SET_ORDER_STATUS_PREPARING__DigitalInput__ = 1;
    const uint SET_ORDER_STATUS_ON_THE_WAY__DigitalInput__ = 2;
    const uint SET_ORDER_STATUS_COMPLETED__DigitalInput__ = 3;
    const uint REMOVE_ORDER__DigitalInput__ = 4;
    const uint ORDERS_UPDATED__DigitalOutput__ = 0;
    const uint MODULE_ACTIVATED__DigitalOutput__ = 1;
    /// <summary>
    /// Analog and serial signals share one numbering per direction. ORDER_NUMBER takes input 0 and
    /// ORDER_DATA_STRING input 1, while the outputs take 0, 1 and 2 to 31.
    /// </summary>
    const uint ORDER_NUMBER__AnalogSerialInput__ = 0;
    const uint ORDERS_COUNT__AnalogSerialOutput__ = 0;
    const uint TARGET_ORDER_DATA_STRING__AnalogSerialOutput__ = 1;
    const uint ORDER_DATA_STRING__AnalogSerialInput__ = 1;
    const uint ORDERS_DATA_STRING__AnalogSerialOutput__ = 2;
    /// <summary>
    /// Parameter indices for the two string parameters passed to ActivateLicense.
    /// </summary>
    const uint LICENSE_KEY__Parameter__ = 10;
    const uint ACTIVATION_KEY__Parameter__ = 11;
    
    Crestron.Logos.SplusObjects.DigitalInput GET_ORDER_DATA;
    Crestron.Logos.SplusObjects.DigitalOutput ORDERS_UPDATED;
    Crestron.Logos.SplusObjects.DigitalInput SET_ORDER_STATUS_PREPARING;
    Crestron.Logos.SplusObjects.DigitalInput SET_ORDER_STATUS_ON_THE_WAY;
    Crestron.Logos.SplusObjects.DigitalInput SET_ORDER_STATUS_COMPLETED;
    Crestron.Logos.SplusObjects.DigitalInput REMOVE_ORDER;
    Crestron.Logos.SplusObjects.DigitalOutput MODULE_ACTIVATED;
    Crestron.Logos.SplusObjects.AnalogInput ORDER_NUMBER;
    /// <summary>
    /// Besides showing the count, this output records how many slots were filled by the last
    /// refresh and bounds the next blanking loop.
    /// </summary>
    Crestron.Logos.SplusObjects.AnalogOutput ORDERS_COUNT;
    Crestron.Logos.SplusObjects.StringOutput TARGET_ORDER_DATA_STRING;
    Crestron.Logos.SplusObjects.BufferInput ORDER_DATA_STRING;
    /// <summary>
    /// The 30 published order slots, addressed from 1; slot n shows orderList index n - 1.
    /// </summary>
    InOutArray<StringOutput> ORDERS_DATA_STRING;
    StringParameter LICENSE_KEY;
    StringParameter ACTIVATION_KEY;
    
    SplusNVRAM _SplusNVRAM = null;
    
    /// <summary>
    /// Holds received text that has not yet reached a newline.
    /// </summary>
    CrestronString DATABUFFER;
    
    /// <summary>
    /// The single engine instance, holding the order list, counts, status constants and the parse
    /// results from extractOrderData.
    /// </summary>
    Crestron.OrderingSystemEngine.OrdersManager ORDERSMANAGER;
    
    }
    
}
