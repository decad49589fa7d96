/// <summary>
/// Maps a ProductId value to a string spelled the same as its enum member name. Each of the fifteen
/// listed members has its own case. Any value without a case skips the switch and yields an empty
/// string, so a new ProductId member needs a matching case here. The struct holds no fields and
/// only hosts this static lookup.
/// </summary>
public struct ProductName {
    public static string GetProductName(ProductId _type) {
        string productName = string.Empty;
        switch (_type) {
            case ProductId.fw_coin1_0p9:
                productName = "fw_coin1_0p9";
                break;
            case ProductId.fw_coin2_2p9:
                productName = "fw_coin2_2p9";
                break;
            case ProductId.fw_coin3_4p9:
                productName = "fw_coin3_4p9";
                break;
            case ProductId.fw_coin4_9p9:
                productName = "fw_coin4_9p9";
                break;
            case ProductId.fw_coin5_21p9:
                productName = "fw_coin5_21p9";
                break;
            case ProductId.fw_coin6_52p9:
                productName = "fw_coin6_52p9";
                break;
            case ProductId.fw_coin7_99p9:
                productName = "fw_coin7_99p9";
                break;
            case ProductId.fw_coin1once_0p9:
                productName = "fw_coin1once_0p9";
                break;
            case ProductId.fw_coin2once_1p9:
                productName = "fw_coin2once_1p9";
                break;
            case ProductId.fw_coin3once_7p9:
                productName = "fw_coin3once_7p9";
                break;
            case ProductId.fw_coin4once_9p9:
                productName = "fw_coin4once_9p9";
                break;
            case ProductId.fw_coin5once_14p9:
                productName = "fw_coin5once_14p9";
                break;
            case ProductId.fw_coin6once_19p9:
                productName = "fw_coin6once_19p9";
                break;
            case ProductId.fw_coin7once_50p0:
                productName = "fw_coin7once_50p0";
                break;
            case ProductId.fw_christmas_4p9:
                productName = "fw_christmas_4p9";
                break;
        }
        return productName;
    }
}
