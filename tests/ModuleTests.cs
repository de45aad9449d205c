/*
 * Exercises the room-service modules end to end through RoomService: each test starts the system
 * on the shipped data or on a temporary file, enters lines that name an instance, an input and an
 * optional value, and then reads outputs by name. Output shows only the value an output holds
 * last. So where a value is written and then replaced, or written without changing, a test looks
 * in Printed instead, which holds each write made during the last Enter.
 */
using System.IO;
using System.Linq;
using Crestron.OrderingSystemEngine;
using Xunit;

public class RoomsTests
{
    [Fact]
    public void RoomsLoadAtStartAndAReloadClearsTheSlotsLeftOver()
    {
        string file = Path.GetTempFileName();
        // Three rooms after the header line, so the count is 3 and the last room sits in slot 3 of
        // the 1-based lists.
        File.WriteAllText(file, "ID,NAME\n201,North\n202,South\n203,East\n");
        RoomService service = new RoomService("rooms.DATA_FILE_PATH=" + file);
        Assert.Equal("3", service.Output("rooms.ROOMS_COUNT"));
        Assert.Equal("203", service.Output("rooms.ALL_ROOMS_ID[3]"));
        Assert.Equal("East", service.Output("rooms.ALL_ROOMS_NAME[3]"));

        // Rewriting the file to one room and asking for a reload must empty slots 2 and 3, not
        // just lower the count.
        File.WriteAllText(file, "ID,NAME\n201,North\n");
        service.Enter("rooms GET_ALL_ROOMS_DETAILS");
        File.Delete(file);
        Assert.Equal("1", service.Output("rooms.ROOMS_COUNT"));
        Assert.Equal("201", service.Output("rooms.ALL_ROOMS_ID[1]"));
        Assert.Equal("", service.Output("rooms.ALL_ROOMS_ID[3]"));
        Assert.Equal("", service.Output("rooms.ALL_ROOMS_NAME[2]"));
    }

    [Fact]
    public void ABlankOrShortLineInTheRoomsFileIsSkipped()
    {
        string file = Path.GetTempFileName();
        // Of the four lines after the header, the blank ones and "202", which has no name field,
        // are skipped. That leaves 201 and 203, so 203 moves up to slot 2.
        File.WriteAllText(file, "ID,NAME\n201,North\n\n202\n203,East\n\n");
        RoomService service = new RoomService("rooms.DATA_FILE_PATH=" + file);
        File.Delete(file);
        Assert.Equal("2", service.Output("rooms.ROOMS_COUNT"));
        Assert.Equal("203", service.Output("rooms.ALL_ROOMS_ID[2]"));
    }

    [Fact]
    public void AReloadThatFailsKeepsTheRoomsAndClosesTheFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "ID,NAME\n201,North\n");
        RoomService service = new RoomService("rooms.DATA_FILE_PATH=" + file);

        // More rooms than the engine's list holds: the read stops partway.
        File.WriteAllText(file, "ID,NAME\n" + string.Concat(Enumerable.Range(1, 201).Select(i => i + ",Room\n")));
        service.Enter("rooms GET_ALL_ROOMS_DETAILS");
        // Opening with FileShare.None throws if the reload still holds the file open, so this line
        // checks that the failed read closed it.
        File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        File.Delete(file);
        // The failed reload leaves the one room loaded before it in place.
        Assert.Equal("1", service.Output("rooms.ROOMS_COUNT"));
        Assert.Equal("201", service.Output("rooms.ALL_ROOMS_ID[1]"));
    }

    [Fact]
    public void TheRoomEngineFindsARoomByItsId()
    {
        // Constructed only for its start-up, which loads the shipped rooms into the engine's
        // static lists that the new engine then reads.
        new RoomService();
        RoomManagerEngine engine = new RoomManagerEngine();
        // A known ID gives 1 and fills targetRoom from the shipped rooms; an unknown ID gives 0.
        Assert.Equal(1, engine.getRoomByRoomID("102"));
        Assert.Equal("Room 102", engine.targetRoom.name);
        Assert.Equal(0, engine.getRoomByRoomID("999"));
    }
}

public class MenuTests
{
    [Fact]
    public void TheMenuManagerLoadsTheMenu()
    {
        RoomService service = new RoomService();
        Assert.Equal("4", service.Output("menu.ITEMS_COUNT"));
        Assert.Equal("Club Sandwich", service.Output("menu.ALL_ITEMS_NAME[1]"));
        Assert.Equal("Chicken, bacon and egg on toasted bread", service.Output("menu.ALL_ITEMS_DESCRIPTION[1]"));
        // The image URL begins with the BASE_FOLDER_URL that RoomService sets for every test.
        Assert.Equal("http://localhost/menu/club.png", service.Output("menu.ALL_ITEMS_IMAGE_URL[1]"));
        Assert.Equal("4", service.Output("menu.ALL_ITEMS_ID[4]"));
    }

    [Fact]
    public void ABlankOrShortLineInTheMenuFileIsSkipped()
    {
        string file = Path.GetTempFileName();
        // The blank lines and "2,Soup", which has only two fields, are skipped. The quoted
        // description keeps its comma inside one field, so Cake becomes item 2 with "Warm, sweet".
        File.WriteAllText(file, "ID,NAME,DESCRIPTION,IMAGE\n1,Tea,Hot,tea.png\n\n2,Soup\n3,Cake,\"Warm, sweet\",cake.png\n\n");
        RoomService service = new RoomService("menu.DATA_FILE_PATH=" + file);
        File.Delete(file);
        Assert.Equal("2", service.Output("menu.ITEMS_COUNT"));
        Assert.Equal("Warm, sweet", service.Output("menu.ALL_ITEMS_DESCRIPTION[2]"));
    }

    [Fact]
    public void AReloadThatFailsKeepsTheMenuAndClosesTheFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "ID,NAME,DESCRIPTION,IMAGE\n1,Tea,Hot,tea.png\n");
        RoomService service = new RoomService("menu.DATA_FILE_PATH=" + file);

        // More items than the engine's list holds: the read stops partway.
        File.WriteAllText(file, "ID,NAME,DESCRIPTION,IMAGE\n" + string.Concat(Enumerable.Range(1, 201).Select(i => i + ",Soup,Hot,soup.png\n")));
        // The search after the failed reload looks for ID 2, which the kept one-item menu lacks,
        // so the item's name must come back empty.
        service.Enter("menu GET_ALL_ITEMS_DETAILS", "item SEARCH_ITEM_ID 2");
        File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        File.Delete(file);
        Assert.Equal("1", service.Output("menu.ITEMS_COUNT"));
        Assert.Equal("Tea", service.Output("menu.ALL_ITEMS_NAME[1]"));
        Assert.Equal("", service.Output("item.TARGET_ITEM_NAME"));
    }

    [Fact]
    public void TheMenuItemManagerFindsAnItemByIndexAndById()
    {
        // SEARCH_ITEM_INDEX counts from 0, while the ALL_ITEMS lists count from 1, so index 0 is
        // the first item, ID 1.
        RoomService service = new RoomService().Enter("item SEARCH_ITEM_INDEX 0");
        Assert.Equal("1", service.Output("item.TARGET_ITEM_ID"));
        Assert.Equal("Club Sandwich", service.Output("item.TARGET_ITEM_NAME"));

        service.Enter("item SEARCH_ITEM_ID 4");
        Assert.Equal("Chocolate Cake", service.Output("item.TARGET_ITEM_NAME"));
        Assert.Equal("Warm with vanilla ice cream", service.Output("item.TARGET_ITEM_DESCRIPTION"));
        Assert.Equal("http://localhost/menu/cake.png", service.Output("item.TARGET_ITEM_IMAGE_URL"));
    }

    [Fact]
    public void AnUnknownIdOrAnIndexPastTheMenuClearsTheItem()
    {
        // The first search fills every item output, so the search for 99 that follows is seen
        // clearing them.
        RoomService service = new RoomService().Enter("item SEARCH_ITEM_ID 2", "item SEARCH_ITEM_ID 99");
        Assert.Equal("", service.Output("item.TARGET_ITEM_ID"));
        Assert.Equal("", service.Output("item.TARGET_ITEM_NAME"));
        Assert.Equal("", service.Output("item.TARGET_ITEM_DESCRIPTION"));
        Assert.Equal("", service.Output("item.TARGET_ITEM_IMAGE_URL"));

        // The index is 0-based, so with four items the last valid index is 3 and 4 is past the
        // end.
        service.Enter("item SEARCH_ITEM_ID 2", "item SEARCH_ITEM_INDEX 4");
        Assert.Equal("", service.Output("item.TARGET_ITEM_NAME"));
    }
}

public class ItemDataTests
{
    [Fact]
    public void TheEncoderJoinsIdAndQuantityAndAnEmptyIdGivesNothing()
    {
        // ID 2 and quantity 3 are joined with a colon into "2:3".
        RoomService service = new RoomService().Enter("encoder ID_STRING 2", "encoder QUANTITY 3", "encoder CREATE");
        Assert.Equal("2:3", service.Output("encoder.DATA_STRING"));

        // A line with no value sets ID_STRING to empty, and creating from an empty ID gives an
        // empty data string.
        service.Enter("encoder ID_STRING", "encoder CREATE");
        Assert.Equal("", service.Output("encoder.DATA_STRING"));
    }

    [Fact]
    public void TheDecoderSplitsAnOrderItemAndTheMenuShowsIt()
    {
        // The assertions follow one string from the builder's stored item 1 through itemdecoder,
        // which splits "4:2" into ID 4 and quantity 2, on to the item manager, which shows item 4.
        RoomService service = new RoomService().Enter("builder ITEM_DATA_STRING 4:2", "builder ADD_ITEM", "builder ITEM_NUMBER 1", "builder GET_ITEM_DATA");
        Assert.Equal("4:2", service.Output("builder.TARGET_ITEM_DATA_STRING"));
        Assert.Equal("4", service.Output("itemdecoder.ID_STRING"));
        Assert.Equal("2", service.Output("itemdecoder.QUANTITY"));
        Assert.Equal("Chocolate Cake", service.Output("item.TARGET_ITEM_NAME"));
    }
}

public class OrderBuilderTests
{
    [Fact]
    public void ItemsAreAddedDeletedReadAndSentAsAnOrder()
    {
        // Adds 1:2, 3:1 and 2:1, then deletes item 2 (3:1), so 2:1 moves up to slot 2 and slot 3
        // is cleared.
        RoomService service = new RoomService().Enter(
            "builder ITEM_DATA_STRING 1:2", "builder ADD_ITEM", "builder ITEM_DATA_STRING 3:1", "builder ADD_ITEM",
            "builder ITEM_DATA_STRING 2:1", "builder ADD_ITEM", "builder ITEM_NUMBER 2", "builder DELETE_ITEM");
        Assert.Equal("2", service.Output("builder.ITEMS_COUNT"));
        Assert.Equal("2:1", service.Output("builder.ITEMS_DATA_STRING[2]"));
        Assert.Equal("", service.Output("builder.ITEMS_DATA_STRING[3]"));
        // Status 1 is an order being built that has not been sent.
        Assert.Equal("1", service.Output("builder.ORDER_STATUS"));

        // ITEM_NUMBER is still 2 from the delete, so GET_ITEM_DATA reads "2:1". The order is "R",
        // the room 101, a bar, then the items joined by semicolons, ending in a newline.
        service.Enter("builder GET_ITEM_DATA", "builder CREATE_ORDER");
        Assert.Equal("2:1", service.Output("builder.TARGET_ITEM_DATA_STRING"));
        Assert.Equal("R101|1:2;2:1\n", service.Output("builder.ORDER_DATA_STRING"));
    }

    [Fact]
    public void AnOrderWithNoItemsOrNoRoomIsEmpty()
    {
        // Output would show an empty string even if nothing were sent, so Printed checks that the
        // empty order was actually written.
        RoomService service = new RoomService().Enter("builder CREATE_ORDER");
        Assert.Contains("builder.ORDER_DATA_STRING = ", service.Printed);

        // Entering ROOM_ID with no value clears the room, so even with an item the order comes out
        // empty and the manager receives no order.
        service.Enter("builder ITEM_DATA_STRING 1:1", "builder ADD_ITEM", "builder ROOM_ID", "builder CREATE_ORDER");
        Assert.Contains("builder.ORDER_DATA_STRING = ", service.Printed);
        Assert.Equal("0", service.Output("manager.ORDERS_COUNT"));
    }

    [Fact]
    public void CancelingASentOrderAsksTheManagerToCancelIt()
    {
        // Status 2 from the manager marks the order as sent, so canceling sends the cancel message
        // "R101:S07" rather than dropping items locally.
        RoomService service = new RoomService().Enter("builder ITEM_DATA_STRING 1:1", "builder ADD_ITEM", "builder ORDER_STATUS_FROM_MANAGER 2", "builder CANCEL_ORDER");
        Assert.Equal("R101:S07\n", service.Output("builder.ORDER_DATA_STRING"));
    }

    [Fact]
    public void CancelingAnUnsentChangeGoesBackToTheSentOrder()
    {
        // PlaceOrder sends two items, and adding a third gives 3 items that have not been sent.
        RoomService service = new RoomService().PlaceOrder().Enter("builder ITEM_DATA_STRING 2:1", "builder ADD_ITEM");
        Assert.Equal("3", service.Output("builder.ITEMS_COUNT"));

        // Canceling restores the two sent items and status 2, and the manager's copy never saw the
        // third item.
        service.Enter("builder CANCEL_ORDER");
        Assert.Equal("2", service.Output("builder.ITEMS_COUNT"));
        Assert.Equal("", service.Output("builder.ITEMS_DATA_STRING[3]"));
        Assert.Equal("2", service.Output("builder.ORDER_STATUS"));
        Assert.Equal("OR101:S02|1:2;3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
    }
}

public class OrdersManagerTests
{
    [Fact]
    public void AnOrderIsKeptUpdatedAndMovedThroughTheKitchen()
    {
        RoomService service = new RoomService();
        // With no license or activation key set, the module starts inactive.
        Assert.Equal("0", service.Output("manager.MODULE_ACTIVATED"));

        service.Enter("manager ORDER_DATA_STRING R101|1:2\\n");
        // A new order from room 101 gets an "O" in front of its ID and status S02.
        Assert.Equal("OR101:S02|1:2", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("1", service.Output("manager.ORDERS_COUNT"));
        // ORDERS_UPDATED is pulsed, so it is written 1 and then 0; Output alone would only show
        // the 0.
        Assert.Equal(new[] { "manager.ORDERS_UPDATED = 1", "manager.ORDERS_UPDATED = 0" }, service.Printed.FindAll(line => line.StartsWith("manager.ORDERS_UPDATED")));

        service.Enter("manager ORDER_DATA_STRING R101|1:2;3:1\\n");
        // A second order from the same room replaces the first in slot 1 with its new items and
        // status S03, and the count stays 1.
        Assert.Equal("OR101:S03|1:2;3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));

        // ORDER_NUMBER picks slot 1; each status command then moves the order on, S04 for
        // preparing and S05 for on the way.
        service.Enter("manager ORDER_NUMBER 1", "manager SET_ORDER_STATUS_PREPARING");
        Assert.Equal("OR101:S04|1:2;3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
        service.Enter("manager SET_ORDER_STATUS_ON_THE_WAY");
        Assert.Equal("OR101:S05|1:2;3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));

        service.Enter("manager SET_ORDER_STATUS_COMPLETED");
        // A completed order is written once with S06 before it is removed, so that write is found
        // in Printed while the slot ends up empty.
        Assert.Contains("manager.ORDERS_DATA_STRING[1] = OR101:S06|1:2;3:1", service.Printed);
        Assert.Equal("", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("0", service.Output("manager.ORDERS_COUNT"));
    }

    [Fact]
    public void OnlyACanceledOrderIsRemoved()
    {
        // Two orders arrive in one string; canceling R101 then sets it to S07 and moves it behind
        // R102.
        RoomService service = new RoomService().Enter("manager ORDER_DATA_STRING R101|1:2\\nR102|3:1\\n", "manager ORDER_DATA_STRING R101:S07\\n");
        Assert.Equal("OR102:S02|3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("OR101:S07|1:2", service.Output("manager.ORDERS_DATA_STRING[2]"));

        // Order 1 is R102, which is not canceled, so REMOVE_ORDER leaves the count at 2.
        service.Enter("manager ORDER_NUMBER 1", "manager GET_ORDER_DATA", "manager REMOVE_ORDER");
        Assert.Equal("2", service.Output("manager.ORDERS_COUNT"));

        // Order 2 is the canceled R101, so it is removed and slot 2 is emptied.
        service.Enter("manager ORDER_NUMBER 2", "manager GET_ORDER_DATA", "manager REMOVE_ORDER");
        Assert.Equal("1", service.Output("manager.ORDERS_COUNT"));
        Assert.Equal("OR102:S02|3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("", service.Output("manager.ORDERS_DATA_STRING[2]"));
    }

    [Fact]
    public void AWrongKeyLeavesTheTrialLimitsOfTwoOrdersOfTwoItems()
    {
        // A license key and an activation key that do not match leave the module inactive.
        RoomService service = new RoomService("manager.LICENSE_KEY=ABCDEFGHIJKLMNOPQRST", "manager.ACTIVATION_KEY=ABCDEFGHIJKLMNOPQRST");
        Assert.Equal("0", service.Output("manager.MODULE_ACTIVATED"));

        service.Enter("manager ORDER_DATA_STRING R101|1:1;2:1;3:1\\n");
        // An order of three items is over the trial limit of two items, so it is not kept.
        Assert.Equal("0", service.Output("manager.ORDERS_COUNT"));

        // Of three orders only two are kept, so R103 is dropped. The three-item update to R101 is
        // refused, yet R101 ends up second, still with its two items and S02.
        service.Enter("manager ORDER_DATA_STRING R101|1:1;2:1\\nR102|3:1\\nR103|4:1\\n", "manager ORDER_DATA_STRING R101|1:1;2:1;3:1\\n");
        Assert.Equal("2", service.Output("manager.ORDERS_COUNT"));
        Assert.Equal("OR102:S02|3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("OR101:S02|1:1;2:1", service.Output("manager.ORDERS_DATA_STRING[2]"));
    }
}

public class OrderStatusTests
{
    [Fact]
    public void TheOrderDataDecoderSplitsAnOrder()
    {
        // "OR101:S04|1:2;3:1" splits into order ID R101 without the leading O, room 101, status 4
        // and the two items after the bar.
        RoomService service = new RoomService().Enter("decoder1 ORDER_DATA_STRING OR101:S04|1:2;3:1");
        Assert.Equal("R101", service.Output("decoder1.ORDER_ID"));
        Assert.Equal("101", service.Output("decoder1.ROOM_ID"));
        Assert.Equal("4", service.Output("decoder1.ORDER_STATUS"));
        Assert.Equal("2", service.Output("decoder1.ORDER_ITEMS_COUNT"));
        Assert.Equal("3:1", service.Output("decoder1.ITEMS_DATA_STRING[2]"));

        // An order with one item clears the second item slot left from the last order.
        service.Enter("decoder1 ORDER_DATA_STRING OR101:S05|4:1");
        Assert.Equal("1", service.Output("decoder1.ORDER_ITEMS_COUNT"));
        Assert.Equal("", service.Output("decoder1.ITEMS_DATA_STRING[2]"));

        // An empty order string resets every output: text to empty, numbers to 0.
        service.Enter("decoder1 ORDER_DATA_STRING");
        Assert.Equal("", service.Output("decoder1.ORDER_ID"));
        Assert.Equal("", service.Output("decoder1.ROOM_ID"));
        Assert.Equal("0", service.Output("decoder1.ORDER_STATUS"));
        Assert.Equal("0", service.Output("decoder1.ORDER_ITEMS_COUNT"));
        Assert.Equal("", service.Output("decoder1.ITEMS_DATA_STRING[1]"));
    }

    [Fact]
    public void TheForwarderSendsAnOrdersStatusToItsRoomsSlot()
    {
        // decoder3 passes its order on to the forwarder, which puts status 5 and ID R102 in slot
        // 2, the slot of room 102, and leaves the other rooms' slots at 0.
        RoomService service = new RoomService().Enter("decoder3 ORDER_DATA_STRING OR102:S05|2:1");
        Assert.Equal("5", service.Output("forwarder.ROOM_ORDER_STATUS_LIST[2]"));
        Assert.Equal("R102", service.Output("forwarder.ROOM_ORDER_ID_LIST[2]"));
        Assert.Equal("0", service.Output("forwarder.ROOM_ORDER_STATUS_LIST[1]"));
        Assert.Equal("0", service.Output("forwarder.ROOM_ORDER_STATUS_LIST[3]"));
    }
}

public class RoomServiceSystemTests
{
    [Fact]
    public void AnOrderFromTheRoomPanelReachesTheKitchenAndItsStatusComesBack()
    {
        // The panel order reaches the manager as a new order, and the manager's status 2 comes
        // back to the builder.
        RoomService service = new RoomService().PlaceOrder();
        Assert.Equal("OR101:S02|1:2;3:1", service.Output("manager.ORDERS_DATA_STRING[1]"));
        Assert.Equal("2", service.Output("builder.ORDER_STATUS"));

        service.Enter("manager ORDER_NUMBER 1", "manager SET_ORDER_STATUS_PREPARING");
        // Each status the kitchen sets comes back to the room's builder, here 4 for preparing.
        Assert.Equal("4", service.Output("builder.ORDER_STATUS"));

        service.Enter("manager SET_ORDER_STATUS_ON_THE_WAY", "manager SET_ORDER_STATUS_COMPLETED");
        // Completion resets the builder's status to 0 and empties its items; the 0 is looked for
        // in Printed because several statuses are written during this Enter.
        Assert.Contains("builder.ORDER_STATUS = 0", service.Printed);
        Assert.Equal("0", service.Output("builder.ITEMS_COUNT"));
    }
}
