// The leading digit of each store title prefab name ("1_costumes" ... "4_powerups").
public enum StoreSectionEnum
{
	costumes = 1,
	colors = 2,
	companions = 3,
	powerups = 4
}
