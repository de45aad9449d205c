/*
 * Keeps the list of orders as strings of the form O<id>:S<two-digit status>|<items separated by
 * ;>, newest first, and limits how many orders and items may exist. addOrder parses an incoming
 * order line, and addOrderToList then either updates the entry with the same ID or inserts a new
 * one. It checks the licensed order count when systemUnlocked is set, and the trial limits of two
 * orders with two items each otherwise. ActivateLicense sets systemUnlocked and the licensed count
 * through LicenseManager. After each change the orders list is copied to the orderList array and
 * ordersCount, which updateOrderStatus reads, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using LicenseActivation;

namespace Crestron.OrderingSystemEngine
{
    public class OrdersManager
    {
        /// <summary>
        /// Trial limits used while systemUnlocked is false: at most two stored orders and two items
        /// per order.
        /// </summary>
        private const int trialMaxOrdersCount = 2;
        private const int trialMaxOrderItemsCount = 2;

        /// <summary>
        /// Maximum number of orders once activated. It is 0 until ActivateLicense succeeds and is
        /// reset to 0 when activation fails.
        /// </summary>
        private int licensedOrdersCount;
        /// <summary>
        /// Working list of order strings. New and updated orders go to index 0; status changes keep
        /// their position.
        /// </summary>
        private List<string> orders;
        private ushort _ordersCount;

        private ushort _StatusEmpty = 0;
        private ushort _StatusNotSent = 1;
        private ushort _StatusNew = 2;
        private ushort _StatusUpdated = 3;
        private ushort _StatusPreparing = 4;
        private ushort _StatusOnTheWay = 5;
        private ushort _StatusCompleted = 6;
        private ushort _StatusCanceled = 7;

        /// <summary>
        /// Array copy of orders, refreshed after each change, and null until orders are first
        /// copied into it.
        /// </summary>
        private string[] _orderList;
        private string _targetOrderID;
        /// <summary>
        /// -1 when the last line given to extractOrderData had no status part.
        /// </summary>
        private short _targetOrderStatus;
        private string[] _targetOrderItemList;
        private ushort _targetOrderItemsCount;

        public string deviceSerialNumber;
        private LicenseActivation.LicenseManager licenseManager;
        /// <summary>
        /// Read by addOrderToList to choose between licensed and trial limits; ActivateLicense sets
        /// it.
        /// </summary>
        public bool systemUnlocked;
        public string theActivationKey = "";

        private struct orderDataStructure
        {
            public string id;
            public int status;
            public string itemsDataString;
        }

        public OrdersManager()
        {
            orders = new List<string>();
            licenseManager = new LicenseManager();

            // The serial number read here is the hardware ID that ActivateLicense checks the
            // activation key against.
            deviceSerialNumber = CrestronEnvironment.SystemInfo.SerialNumber;

            licensedOrdersCount = 0;
            _ordersCount = 0;
        }

        /// <summary>
        /// Parses O&lt;id&gt;:S&lt;nn&gt;|&lt;items&gt;, so O5:S03|A;B gives ID 5, status 3 and
        /// items A;B. A line without the O prefix keeps its whole first part as the ID with status
        /// 0: R12|A;B gives ID R12, which is later stored as OR12:S02|A;B. The text after S must be
        /// a number, or short.Parse throws.
        /// </summary>
        private orderDataStructure extractOrderDetails(string orderData) {
            orderDataStructure orderDetails = new orderDataStructure();

            char[] stringSplitter;
            string orderAndItemsPart, itemsPart, orderPart, statusPart;
            string[] orderAndItemsPartElements, orderElements;

            stringSplitter = new char[] { '|' };
            orderAndItemsPartElements = orderData.Split(stringSplitter);
            orderAndItemsPart = ""; itemsPart = "";
            if (orderAndItemsPartElements.Length > 0) orderAndItemsPart = orderAndItemsPartElements[0];
            if (orderAndItemsPartElements.Length > 1) itemsPart = orderAndItemsPartElements[1];

            stringSplitter = new char[] { ':' };
            orderElements = orderAndItemsPart.Split(stringSplitter);
            orderPart = ""; statusPart = "";
            if (orderElements.Length > 0) orderPart = orderElements[0];
            if (orderElements.Length > 1) statusPart = orderElements[1];

            if (orderPart.StartsWith("O")) {
                orderPart = orderPart.Substring(1);
                orderDetails.id = orderPart;
                if (statusPart.StartsWith("S")) {
                    statusPart = statusPart.Substring(1);
                    orderDetails.status = short.Parse(statusPart);
                }
                else {
                    orderDetails.status = _StatusEmpty;
                }
                orderDetails.itemsDataString = itemsPart;
            }
            else { 
                orderDetails.id = orderPart;
                orderDetails.status = _StatusEmpty;
                orderDetails.itemsDataString = itemsPart;
            }
           
            return orderDetails;
        }

        private string composeOrderDataString(string orderIDString, int statusCode, string orderData)
        {
            // The status is formatted to two digits, so ID 5, status 3 and items A;B give
            // O5:S03|A;B.
            string orderStatusNumberString = statusCode.ToString("00");

            string orderDataString = "O" + orderIDString + ":S" + orderStatusNumberString + "|" + orderData;
            return orderDataString;
        }

        /// <summary>
        /// Returns 1 when the order was stored and 0 when a limit blocked it. The stored status is
        /// New for an unknown ID and Updated for a known one.
        /// </summary>
        private int addOrderToList(string orderID, int orderStatusCode, string orderData)
        {
            int orderIndex = -1;
            int opCode = 0;

            orderIndex = getOrderIndex(orderID);

            string orderDataString;

            int orderLength;

            if (systemUnlocked)
            {
                if (orderIndex > -1) {
                    // Updates are allowed while the count is at or below the licensed count. With
                    // a licensed count of 5 and 5 stored orders, an existing order can still
                    // change, while a new one is refused below.
                    if (_ordersCount <= licensedOrdersCount) {
                        orderDataString = composeOrderDataString(orderID, _StatusUpdated, orderData);
                        updateOrderInList(orderIndex, orderDataString);
                        opCode = 1;
                    }
                    else {
                        CrestronConsole.PrintLine("####################");
                        CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Module License Issue - Max Orders Count already reached");
                        CrestronConsole.PrintLine("####################");
                        opCode = 0;
                    }
                }
                else {
                    // A new order needs a free slot, meaning strictly fewer stored orders than
                    // licensed.
                    if (_ordersCount < licensedOrdersCount)
                    {
                        orderDataString = composeOrderDataString(orderID, _StatusNew, orderData);
                        addNewOrderToList(orderID, orderDataString);
                        opCode = 1;
                    }
                    else {
                        CrestronConsole.PrintLine("####################");
                        CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Module License Issue - Max Orders Count already reached");
                        CrestronConsole.PrintLine("####################");
                        opCode = 0;
                    }
                }
            }
            else
            { //Apply Trial Restrictions
                // Items are counted by splitting on ';', so an empty items part still counts as
                // one item.
                orderLength = getOrderItemsCount(orderData);

                // In trial mode an existing order may be updated whatever the order count, as long
                // as it has at most two items.
                if (orderIndex > -1) {
                    if (orderLength <= trialMaxOrderItemsCount)
                    {
                        orderDataString = composeOrderDataString(orderID, _StatusUpdated, orderData);
                        updateOrderInList(orderIndex, orderDataString);
                        opCode = 1;
                    }
                    else {
                        CrestronConsole.PrintLine("####################");
                        CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Module is NOT Activated - Not possible to add/update an order with more than 2 items");
                        CrestronConsole.PrintLine("####################");
                        opCode = 0;
                    }
                }
                else { 
                    // Both trial limits must hold for a new order, and each failed limit logs its
                    // own message.
                    if (_ordersCount < trialMaxOrdersCount && orderLength <= trialMaxOrderItemsCount)
                    {
                        orderDataString = composeOrderDataString(orderID, _StatusNew, orderData);
                        addNewOrderToList(orderID, orderDataString);
                        opCode = 1;
                    }
                    else {
                        if (_ordersCount >= trialMaxOrdersCount)
                        {
                            CrestronConsole.PrintLine("####################");
                            CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Module is NOT Activated - Not possible to add more than 2 orders");
                            CrestronConsole.PrintLine("####################");
                        }

                        if (orderLength > trialMaxOrderItemsCount)
                        {
                            CrestronConsole.PrintLine("####################");
                            CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Module is NOT Activated - Not possible to add/update an order with more than 2 items");
                            CrestronConsole.PrintLine("####################");
                        }

                        opCode = 0;
                    }
                }
            }
            return opCode;
        }

        private void addNewOrderToList(string orderID, string orderData)
        {   
            // Newest orders go to the front of the list.
            orders.Insert(0, orderData);
        }

        /// <summary>
        /// Moves the updated order to the front, so the most recently changed order is listed
        /// first.
        /// </summary>
        private void updateOrderInList(int orderIndex, string orderData) {
            if (orderIndex > -1)
            {
                orders.RemoveAt(orderIndex);
                orders.Insert(0, orderData);
            }
            else
            {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Order Index is Not Found {0}", orderIndex);
                CrestronConsole.PrintLine("####################");
            }
        }

        /// <summary>
        /// Unlike updateOrderInList, this keeps the order at its position. When the order was last,
        /// RemoveAt leaves orderIndex equal to Count, and Add puts it back at the end.
        /// </summary>
        private void replaceOrderInList(string orderID, string orderData) {
            int orderIndex = -1;
            orderIndex = getOrderIndex(orderID);

            if (orderIndex > -1)
            {
                orders.RemoveAt(orderIndex);
                if(orderIndex == orders.Count)
                    orders.Add(orderData);
                else
                    orders.Insert(orderIndex, orderData);
            }
            else {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Order ID is Not Found " + orderID);
                CrestronConsole.PrintLine("####################");
            }
        }

        private int getOrderIndex(string orderID)
        {
            int orderIndex = -1;

            for (int i = 0; i < orders.Count; i++)
            {
                // Matching includes the ':' after the ID, so ID 1 does not match O12:S02|...; the
                // first match from the front is returned.
                if (orders[i].StartsWith("O" + orderID + ":"))
                {
                    orderIndex = i;
                    break;
                }
            }
            return orderIndex;
        }

        private int getOrderItemsCount(string orderDataString) {
            char[] stringSplitter;
            string[] orderItems;

            stringSplitter = new char[] { ';' };
            orderItems = orderDataString.Split(stringSplitter);

            return orderItems.Length;
        }

        /// <summary>
        /// An empty line returns 0 without touching the list. Otherwise the list copies are
        /// refreshed even when a limit refused the order.
        /// </summary>
        public int addOrder(string orderData)
        {
            int response = 0;

            if (orderData.Length > 0)
            {
                orderDataStructure orderDetails = extractOrderDetails(orderData);
                
                response = addOrderToList(orderDetails.id, orderDetails.status, orderDetails.itemsDataString);

                _orderList = orders.ToArray();
                _ordersCount = Convert.ToUInt16(_orderList.Length);
            }
            else
            {
                response = 0;
            }

            return response;     
        }

        /// <summary>
        /// Only negative indexes are filtered; callers must pass an index below ordersCount.
        /// </summary>
        public int removeOrder(int orderIndex) {
            if (orderIndex > -1)
            {
                orders.RemoveAt(orderIndex);
                _orderList = orders.ToArray();
                _ordersCount = Convert.ToUInt16(_orderList.Length);
                return 1; //Successful Action
            }
            else {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Order Index is Not Found {0}", orderIndex);
                CrestronConsole.PrintLine("####################");
                return 0; //Unsuccessful Action
            }
        }

        /// <summary>
        /// Finds the order by ID in the working list and sets its status to 7, keeping its
        /// position. Returns 1 if the order was found and 0 if not.
        /// </summary>
        public int cancelOrder(string orderID) {
            int orderIndex = -1;
            orderIndex = getOrderIndex(orderID);

            if (orderIndex > -1)
            {
                updateOrderStatus(orderIndex, _StatusCanceled);
                return 1; //Successful Action
            }
            else
            {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Order ID is Not Found " + orderID);
                CrestronConsole.PrintLine("####################");
                return 0; //Unsuccessful Action
            }
        }

        /// <summary>
        /// Rewrites one order with a new status, keeping its ID, items and position. The index is
        /// checked against ordersCount and read from the orderList copy, and statuses of 20 and
        /// above are refused. For example, index 0 holding O5:S02|A;B with status 4 becomes
        /// O5:S04|A;B.
        /// </summary>
        public void updateOrderStatus(int orderIndex, int newStatus) {
            string originalOrderString = "";
            string orderAndItemsPart = "";
            string orderPart = "";
            string itemsPart = "";

            char[] stringSplitter;
            string[] orderAndItemsPartElements, orderElements;

            if (orderIndex < _ordersCount)
            {
                if (newStatus < 20)
                {
                    originalOrderString = _orderList[orderIndex];

                    stringSplitter = new char[] { '|' };
                    orderAndItemsPartElements = originalOrderString.Split(stringSplitter);
                    if (orderAndItemsPartElements.Length > 0) orderAndItemsPart = orderAndItemsPartElements[0];
                    if (orderAndItemsPartElements.Length > 1) itemsPart = orderAndItemsPartElements[1];

                    stringSplitter = new char[] { ':' };
                    orderElements = orderAndItemsPart.Split(stringSplitter);
                    if (orderElements.Length > 0) orderPart = orderElements[0];
                    if (orderPart.StartsWith("O")) orderPart = orderPart.Substring(1);

                    string newOrderData = composeOrderDataString(orderPart, newStatus, itemsPart);
                    
                    // The rewrite is located again by ID in the working list, so the index only
                    // serves to find the ID.
                    replaceOrderInList(orderPart, newOrderData);
                    _orderList = orders.ToArray();
                    _ordersCount = Convert.ToUInt16(_orderList.Length);
                }
                else {
                    CrestronConsole.PrintLine("####################");
                    CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Invalid Order Sttatus {0}", newStatus);
                    CrestronConsole.PrintLine("####################");
                }
            }
            else {
                CrestronConsole.PrintLine("####################");
                CrestronConsole.PrintLine("##### SIMPL# LOG: Error: Invalid Order Index {0}", orderIndex);
                CrestronConsole.PrintLine("####################");
            }
        }

        /// <summary>
        /// Fills the target fields for one order line: O5:S04|A;B;C gives ID 5, status 4 and three
        /// items. Without a ':' part the status is -1, and without a '|' part the item list holds
        /// one empty string with a count of 1. The character after ':' is dropped before parsing,
        /// so it must be followed by digits.
        /// </summary>
        public void extractOrderData(string orderData)
        {
            char[] stringSplitter;
            string orderAndItemsPart, itemsPart, orderPart;
            string[] orderAndItemsPartElements, orderElements;

            stringSplitter = new char[] { '|' };
            orderAndItemsPartElements = orderData.Split(stringSplitter);
            orderAndItemsPart = ""; itemsPart = "";
            if (orderAndItemsPartElements.Length > 0) orderAndItemsPart = orderAndItemsPartElements[0];
            if (orderAndItemsPartElements.Length > 1) itemsPart = orderAndItemsPartElements[1];

            stringSplitter = new char[] { ':' };
            orderElements = orderAndItemsPart.Split(stringSplitter);

            if (orderElements.Length > 0) { 
                orderPart = orderElements[0];
                if (orderPart.StartsWith("O")) _targetOrderID = orderElements[0].Substring(1);
                else _targetOrderID = orderElements[0];
            }
            if (orderElements.Length > 1) _targetOrderStatus = short.Parse(orderElements[1].Substring(1));
            else _targetOrderStatus = -1;

            stringSplitter = new char[] { ';' };
            _targetOrderItemList = itemsPart.Split(stringSplitter);

            _targetOrderItemsCount = Convert.ToUInt16(_targetOrderItemList.Length);
        }

        /// <summary>
        /// An empty serial number, license key or activation key locks the system and clears the
        /// licensed count without calling LicenseManager. Otherwise the licensed count comes from
        /// LicenseManager.entriesCount, which verifyActivationKey sets to 0 on a mismatch. Returns
        /// 1 when unlocked and 0 otherwise.
        /// </summary>
        public int ActivateLicense(string licenseKey, string activationKey) {
            if (deviceSerialNumber.Length == 0 || licenseKey.Length == 0 || activationKey.Length == 0)
            {
                systemUnlocked = false;
                licensedOrdersCount = 0;
            }
            else {
                systemUnlocked = licenseManager.verifyActivationKey(deviceSerialNumber, licenseKey, activationKey);
                licensedOrdersCount = licenseManager.entriesCount;
            }
            return ((systemUnlocked == true) ? 1 : 0);
        }

        public ushort ordersCount { get { return _ordersCount; } }
        public string[] orderList { get { return _orderList; } }

        public string targetOrderID { get { return _targetOrderID; } }
        public short targetOrderStatus { get { return _targetOrderStatus; } }
        public string[] targetOrderItemList { get { return _targetOrderItemList; } }
        public ushort targetOrderItemsCount { get { return _targetOrderItemsCount; } }

        /// <summary>
        /// Status codes matching those in OrderBuilder.
        /// </summary>
        public ushort StatusEmpty { get { return _StatusEmpty; } }
        public ushort StatusNotSent { get { return _StatusNotSent; } }
        public ushort StatusNew { get { return _StatusNew; } }
        public ushort StatusUpdated { get { return _StatusUpdated; } }
        public ushort StatusPreparing { get { return _StatusPreparing; } }
        public ushort StatusOnTheWay { get { return _StatusOnTheWay; } }
        public ushort StatusCompleted { get { return _StatusCompleted; } }
        public ushort StatusCanceled { get { return _StatusCanceled; } }
    }
}
