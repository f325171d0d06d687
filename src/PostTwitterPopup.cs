/*
 * Popup type adding nothing to PopupsBase; all behaviour is inherited.
 */
using UnityEngine;

public class PostTwitterPopup : PopupsBase
{
}
