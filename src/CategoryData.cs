/*
 * Builds the quiz categories as new Category objects on every call. There are seven regular ones
 * with ids 1 to 7 and names category_1 to category_7, plus a separate bonus category with id 0.
 * Regular colours are looked up by id from the UICategoriesColor singleton, while the bonus
 * colours are fixed here. getController fetches the categories screen controller from UIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CategoryData {

    public CategoryData() {
    
    }

    /// <summary>
    /// The as cast yields null when the registered controller is not a UIControllerCategories, so
    /// callers must handle null.
    /// </summary>
    public static UIControllerCategories getController() {
        return UIManager.Instance.getController(UIManager.UIMENU.UICATEGORIES) as UIControllerCategories;
    }

	public static List<Category> getCategories() {
		List<Category> arr = new List<Category>();
		Category cat; 
		int id = 0;

		// Each block fills the same five keys: text and question colours both come from
		// getColor(id), while the background uses getColorBG(id).
		cat= new Category();
		id=1;
		cat.data.Add("id",id);
		cat.data.Add("name","category_1");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=2;
		cat.data.Add("id",id);
		cat.data.Add("name","category_2");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=3;
		cat.data.Add("id",id);
		cat.data.Add("name","category_3");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=4;
		cat.data.Add("id",id);
		cat.data.Add("name","category_4");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=5;
		cat.data.Add("id",id);
		cat.data.Add("name","category_5");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=6;
		cat.data.Add("id",id);
		cat.data.Add("name","category_6");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		cat= new Category();
		id=7;
		cat.data.Add("id",id);
		cat.data.Add("name","category_7");
		cat.data.Add("bgColor",UICategoriesColor.Instance.getColorBG(id));
		cat.data.Add("txtColor",UICategoriesColor.Instance.getColor(id));
		cat.data.Add("txtColorQuestion",UICategoriesColor.Instance.getColor(id));
		arr.Add(cat);

		// The list order follows the ids, so index 0 holds id 1 and index 6 holds id 7.
		return arr;
	}

	/// <summary>
	/// Id 0 sits outside the regular 1 to 7 range. The colours are RGBA components between 0 and 1,
	/// all fully opaque, and the text and question colours are identical.
	/// </summary>
	public static Category getCategoryBonus() {
		Category cat = new Category();
		cat.data.Add("id",0);
		cat.data.Add("name","BONUS");
		cat.data.Add("bgColor",new Color(1f,0.96862745f,0.019607844f,1f));
		cat.data.Add("txtColor",new Color(0.69411767f,0.34117648f,0.007843138f,1f));
		cat.data.Add("txtColorQuestion",new Color(0.69411767f,0.34117648f,0.007843138f,1f));
		return cat;
	}
}
