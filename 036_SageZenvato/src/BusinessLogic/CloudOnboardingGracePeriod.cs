/*
 * Decides whether a grace period that started on a given date has run out, using the day count
 * from the entitlement service, and keeps the days left in a shared static property.
 */
using System;

namespace Sage.Zenvato.BusinessLogic
{
  public class CloudOnboardingGracePeriod
  {
    public static int DaysRemainingInGracePeriod { get; protected set; }

    public static bool IsGracePeriodExpired(DateTime startDate)
    {

      bool isExpired = false;

      var gracePeriodDays = CompanyContext.Instance.Services.Entitlement.GetFCOGracePeriodDays();
      var gracePeriodEndsOn = startDate.AddDays(gracePeriodDays);

      int daysToExpire = gracePeriodEndsOn.Subtract(DateTime.Today).Days;

      // Zero days left still counts as not expired. Once expired, DaysRemainingInGracePeriod keeps
      // whatever value it was last set to.
      if (daysToExpire >= 0)
      {
        DaysRemainingInGracePeriod = daysToExpire;
        isExpired = false;
      }
      else
      {
        isExpired = true;
      }
      return isExpired;

    }
  }
}
