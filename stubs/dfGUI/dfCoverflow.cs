// Stand-in for dfCoverflow (Daikon Forge dfGUI): a paging layout that keeps which page is in front.
using UnityEngine;

public class dfCoverflow : MonoBehaviour
{
	public int selectedIndex;
}
