using UnityEngine;

/// <summary>
/// Foods, named exactly as the food objects, since characters compare them to the object name.
/// Listed in FoodTransformer's order.
/// </summary>
public enum Food
{
	Pinapple,
	Banana,
	Cheese,
	Chocolate,
	Lemon,
	Nut,
	Orange,
	Pear,
	Strawberry,
	Watermelon,
	Potato,
	Bread_C,
	Bread_A,
	Cabbage,
	Leek,
	Pumpkin,
	Turnip,
	Apple,
	Mushroom,
	Tomato,
	Corn,
	Brocoli,
	Carrot,
	Eggplant,
	Bread_B,
	Pooh_Beurk
}
