/*
 * Builds one room's order as a list of item strings and formats it as the line sent for a new
 * order, an update or a cancellation. Each change to the items rebuilds the itemList array and
 * count and marks the order NotSent. Setting orderStatus to New or Updated stores a copy of the
 * items, and revertToPreviousOrder restores that copy, so it can only follow at least one such
 * status change. roomID and orderID choose the R or O prefix of the formatted lines.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using System.Text;

namespace Crestron.OrderingSystemEngine
{
    public class OrderBuilder
    {
        private List<string> itemsList;
        private ushort _itemsCount;

        /// <summary>
        /// Status codes 0 to 7, the same numbers OrdersManager uses, exposed read-only through the
        /// properties below.
        /// </summary>
        private ushort _StatusEmpty = 0;
        private ushort _StatusNotSent = 1;
        private ushort _StatusNew = 2;
        private ushort _StatusUpdated = 3;
        private ushort _StatusPreparing = 4;
        private ushort _StatusOnTheWay = 5;
        private ushort _StatusCompleted = 6;
        private ushort _StatusCanceled = 7;

        /// <summary>
        /// Copy of the items taken when the status becomes New or Updated; null until then.
        /// </summary>
        private List<string> lastOrderItemsList;
        private string _roomID;
        /// <summary>
        /// An empty order ID means the order has no ID yet, and createOrder and cancelOrder then
        /// label it by room.
        /// </summary>
        private string _orderID = "";
        private ushort _orderStatus;
        /// <summary>
        /// Array snapshot of itemsList rebuilt by ToArray after every change, so an array a caller
        /// already holds is not altered by later edits.
        /// </summary>
        private string[] _itemList = new string[0];

        public OrderBuilder()
        {
            itemsList = new List<string>();
        }

        public ushort StatusEmpty { get { return _StatusEmpty; } }
        public ushort StatusNotSent { get { return _StatusNotSent; } }
        public ushort StatusNew { get { return _StatusNew; } }
        public ushort StatusUpdated { get { return _StatusUpdated; } }
        public ushort StatusPreparing { get { return _StatusPreparing; } }
        public ushort StatusOnTheWay { get { return _StatusOnTheWay; } }
        public ushort StatusCompleted { get { return _StatusCompleted; } }
        public ushort StatusCanceled { get { return _StatusCanceled; } }

        public ushort itemsCount { get { return _itemsCount; } }
        public string[] itemList { get { return _itemList; } }
         
        public string roomID { set { _roomID = value; } }
        public string orderID { set { _orderID = value; } }
        public ushort orderStatus
        {
            get { return _orderStatus; }
            set {
                _orderStatus = value;
                if (_orderStatus == _StatusNew || _orderStatus == _StatusUpdated)
                { //Store items list in backup
                    lastOrderItemsList = new List<string>(itemsList);
                }
            }
        }

        private void updateOrderStatusToNotSent() {
            _orderStatus = _StatusNotSent;
        }

        public void addItem(string itemData) {
            // Empty item strings are ignored and leave the status unchanged.
            if (itemData.Length > 0) {
                itemsList.Add(itemData);
                _itemList = itemsList.ToArray();
                _itemsCount = Convert.ToUInt16(_itemList.Length);

                updateOrderStatusToNotSent();
            }
        }

        public void removeItem(int itemIndex)
        {
            // Callers must pass an index below itemsCount; only negative values are filtered here.
            if (itemIndex > -1)
            {
                itemsList.RemoveAt(itemIndex);
                _itemList = itemsList.ToArray();
                _itemsCount = Convert.ToUInt16(_itemList.Length);

                updateOrderStatusToNotSent();
            }
        }

        public string createOrder() {
            StringBuilder orderData = new StringBuilder();
            string orderString;

            // Items are joined with ';' and the trailing separator is removed. Items A and B with
            // room 12 and no order ID give R12|A;B followed by a newline; with order ID 7 the line
            // is O7|A;B.
            if (_itemList.Length > 0)
            {
                foreach (string item in _itemList)
                {
                    orderData.Append(item);
                    orderData.Append(";");
                }
                orderData.Remove(orderData.Length - 1, 1);

                if (_orderID.Length == 0)
                {
                    orderString = "R" + _roomID + "|" + orderData + "\n";
                }
                else {
                    orderString = "O" + _orderID + "|" + orderData + "\n";
                }

                return orderString;
            }
            else {
                return "";
            }
        }

        /// <summary>
        /// The room and order IDs are kept, so a later createOrder still uses the O prefix if an
        /// order ID was set.
        /// </summary>
        public void clearOrder() {
            itemsList.Clear();
            _itemList = itemsList.ToArray();
            _orderStatus = _StatusEmpty;
            _itemsCount = Convert.ToUInt16(_itemList.Length);
        }

        public string cancelOrder()
        {
            string roomOrOrderLabel;
            string currentOrderStatus;

            string orderClosureString = "";

            // This is always the Canceled code formatted to two digits, 07, giving lines such as
            // R12:S07 or O7:S07. An order with no items yields an empty string.
            currentOrderStatus = _StatusCanceled.ToString("00");

            if (_itemList.Length > 0)
            {
                if (_orderID.Length == 0)
                {
                    roomOrOrderLabel = "R" + _roomID;
                }
                else
                {
                    roomOrOrderLabel = "O" + _orderID;
                }

                orderClosureString = roomOrOrderLabel + ":S" + currentOrderStatus + "\n";
            }
            else
            {
                orderClosureString = "";
            }

            return orderClosureString;
        }

        /// <summary>
        /// The status is taken from the caller, not from the saved copy.
        /// </summary>
        public void revertToPreviousOrder(ushort status) {
            itemsList = new List<string>(lastOrderItemsList);
            _itemList = itemsList.ToArray();
            _itemsCount = Convert.ToUInt16(_itemList.Length);
            _orderStatus = status;
        }
    }
}
