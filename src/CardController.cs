/*
 * Holds a card's name and price text meshes plus an id and integer value; updateNameAndPrice sets
 * all four together, while updateName and updatePrice change only their text.
 */
using UnityEngine;

public class CardController : MonoBehaviour {

	public TextMesh mItemNameMesh;
	public TextMesh mItemPriceMesh;
	
	public string _id;
	public int _value;

 
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void updateName(string name)
	{
		this.mItemNameMesh.text = name ;
	}
	
	public void updatePrice(string price)
	{
		this.mItemPriceMesh.text = price; 
	}
	
	public void updateNameAndPrice(string name, string price, string id, int values)
	{
		this.mItemNameMesh.text = name;
		this.mItemPriceMesh.text = price;
		this._id = id;
		this._value = values;
	}
}
