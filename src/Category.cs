/*
 * Wraps a category record whose fields come from the "data" sub-dictionary of the given JSON. The
 * icon sprite and icon color are not stored in the record; they are looked up by category id in
 * the UICategoriesColor singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class Category : DataObject {

    public Category() {

    }

    public static Category create(Dictionary<string, object> jData) {
        Category obj = new Category();
        obj.data = DictionaryUtils.getDictionary(jData, "data");
        return obj;
    }

    public Sprite getIcon() {
        return Singleton<UICategoriesColor>.Instance.getCategory(this.getId());
    }

    public Color getIconColor() {
        return Singleton<UICategoriesColor>.Instance.getIconColor(this.getId());
    }

    public string getName() {
        return getString("name");
    }

    public override string ToString()
        {
            return GetType().ToString() + " - id:" + this.getId() + " - name:" + this.getString("name");
        }

}
