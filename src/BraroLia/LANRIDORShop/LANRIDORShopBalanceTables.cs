using System;
using System.Collections.Generic;

namespace BraroLia.LANRIDORShop {

	/// <summary>
	/// A table of named rows of cells: row i of rows is named rowNames[i].
	/// </summary>
	[Serializable]
	public class SheetTable<T> {
		public List<string> rowNames = new List<string>();
		public List<List<T>> rows = new List<List<T>>();

		public List<T> GetRow(string name) {
			return rows[rowNames.IndexOf(name)];
		}
	}

	[Serializable]
	public class ItemBalanceSerialized {
		public string name;
		public int cost;
	}

	public class ItemBalance {
		public string name;
		public int cost;

		public ItemBalance(ItemBalanceSerialized balance) {
			name = balance.name;
			cost = balance.cost;
		}
	}

	/// <summary>
	/// A skill's row holds its base value first, then its values by level.
	/// </summary>
	public class SkillBalance {
		public string name;
		public int baseValue;
		public List<int> values;

		public SkillBalance(string name, List<int> row) {
			this.name = name;
			baseValue = row[0];
			values = row.GetRange(1, row.Count - 1);
		}
	}

	public class CharacterBalance {
		public string name;
		public List<int> values;

		public CharacterBalance(string name, List<int> row) {
			this.name = name;
			values = row;
		}
	}

	public class CharacterSkill {
	}
}
