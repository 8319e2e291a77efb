/*
 * Holds one store product: a numeric index, its SKU name and product ID.
 */
using UnityEngine;

public class GooglePlayProduct 
{
	public int index;
	public string SkuName;
	public string ProductID;

	public GooglePlayProduct(int id,string sku,string product)
	{
		index = id;
		SkuName = sku;
		ProductID = product;
	}
}
