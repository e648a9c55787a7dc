/*
 * Lists two-letter language codes in a fixed order, with EN first at value zero.
 */
using UnityEngine;

namespace BraroLia.Localization
{
    public enum Languages
    {
        EN, RU, AL, AR, CN, DE, DK, ES, FL, FR, ID, IL, IN, IT, JP, KR, MY, NL, PH, PL, PT, RO, SE, TH, TR, UA, VN
    }
}
