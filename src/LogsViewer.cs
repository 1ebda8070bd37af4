/*
 * Shows the newest UserLoginLog and PromotionLog rows from the Yosh database in two text fields.
 * Start requests both tables; each callback keeps the last ShowLastNItems rows and writes one "---
 * "-prefixed line per row from its trimmed ToString.
 */
using System.Collections.Generic;
using System.Linq;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAYosh;
using UnityEngine;
using UnityEngine.UI;

public class LogsViewer : MonoBehaviour
{
    #region Members

    public GameObject UserLoginLogsText;
    public GameObject PromotionsLogsText;

    public int ShowLastNItems = 20;

    #endregion

    void Start()
    {
        Yosh yosh = Yosh.Instance;
        yosh.SelectTable<UserLoginLog>(delegate(List<UserLoginLog> rows)
        {
            // Reverse, Take, Reverse keeps the last N rows in their received order; with 30 rows
            // and N = 20, rows 11 to 30 remain. List.Reverse works in place, and an N of 0 or less
            // leaves the text empty.
            rows.Reverse();
            rows = rows.Take(ShowLastNItems).ToList();
            rows.Reverse();

            string logsString = string.Empty;
            foreach (UserLoginLog userLoginLog in rows)
            {
                logsString += "---  " + ParseInfoText(userLoginLog.ToString()) + "\n";
            }
            UserLoginLogsText.GetComponent<Text>().text = logsString;
        });

        yosh.SelectTable<PromotionLog>(delegate(List<PromotionLog> rows)
        {
            rows.Reverse();
            rows = rows.Take(ShowLastNItems).ToList();
            rows.Reverse();

            string logsString = string.Empty;
            foreach (PromotionLog promotionLog in rows)
            {
                logsString += "---  " + ParseInfoText(promotionLog.ToString()) + "\n";
            }
            PromotionsLogsText.GetComponent<Text>().text = logsString;
        });
    }

    string ParseInfoText(string text)
    {
        // Keeps the text after the first colon and removes every ']', so "[UserLoginLog:
        // timestamp=5, clientUnique=a]" becomes "timestamp=5, clientUnique=a".
        return text.Substring(text.IndexOf(":") + 1).Trim().Replace("]", string.Empty);
    }
}
