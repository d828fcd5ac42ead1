/*
 * A purchase result that exposes its product id and a way to finish it.
 */
using System;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();

        String ProductId { get; }
    }
}
