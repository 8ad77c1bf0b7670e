/*
 * Holds a list of in-app receipts kept for restoring purchases, searchable by user, by newest
 * entry and by token. AddReceipt keeps tokens unique and returns the same instance, so callers can
 * reassign its result.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcRestorePayments
{
    private List<InAppReceipt> _receipts;

    public AcRestorePayments()
    {
        _receipts = new List<InAppReceipt>();
    }

    public bool IsExists(string encryptedUserNum)
    {
        if (string.IsNullOrEmpty(encryptedUserNum))
            return false;
        
        // True only if a receipt carries exactly this encrypted user number; a null or empty
        // argument gives false.
        return _receipts != null && _receipts.Count > 0 && 
               _receipts.Exists(x => x.encryptedUserNum == encryptedUserNum);
    }

    public InAppReceipt GetReceipt()
    {
        if (_receipts == null || _receipts.Count <= 0)
            return null;

        // The last receipt added counts as the newest.
        return _receipts[_receipts.Count - 1];
    }

    public bool RemoveReceipt(string token)
    {
        if (string.IsNullOrEmpty(token) == false && _receipts != null && _receipts.Count > 0)
        {
            // Removes every receipt matching the token and reports true if at least one was
            // removed.
            if (_receipts.RemoveAll(x => x.IsSameReceipt(token)) > 0)
            {
                AcLogger.Log($"[PurchaseHistoryModel.RemoveSuccessPurchase] token = {token}  : remove Success");
                return true;
            }
        }

        return false;
    }

    public AcRestorePayments AddReceipt(InAppReceipt inAppReceipt)
    {
        if (_receipts == null)
        {
            _receipts = new List<InAppReceipt>();
        }

        if (_receipts.Exists(x => x.IsSameReceipt(inAppReceipt.token)) == false)
        {
            _receipts.Add(inAppReceipt);
        }
        else
        {
            AcLogger.LogError("[AcRestorePayments.AddReceipt] already exist.");
        }

        return this;
    }
}
