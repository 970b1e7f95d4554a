/*
 * Reports the outcome of fulfilling a purchase: product and invoice IDs, one of four statuses, and
 * an error code with a message.
 */
namespace SharedLogicUtils.source.DataTypes
{
  public class InAppPurchaseFulfillmentResponse
  {
    public enum FulfillmentStatus
    {
      Pending,
      Success,
      Fail,
      Retry
    }

    public string productId;
    public string invoiceId;
    public FulfillmentStatus fulfillmentStatus;
    public int errorCode;
    public string errorMessage;
  }
}
