/*
 * Names six text style kinds, from big titles to big buttons.
 */
using UnityEngine;

namespace BraroLia
{
    public enum TextStyleType
    {
        TitleBig, TitleContent, Text, Button, BigContent, BigButton
    }
    
}
