/*
 * A lazily created singleton that holds the item, skill and character balance lists, built by its
 * three Init methods. IsInited becomes true only in InitCharactersBalnce, so code that checks it
 * relies on that call coming after the others. Skill lookups scan the list by name, use only the
 * first match, and return 0 when the name or level is not found. Both lookups need
 * InitSkillsBalnce to have run first, or the foreach over a null list throws.
 */
using System.Collections.Generic;

namespace BraroLia.LANRIDORShop {

	public class LANRIDORShopBalance {
		static LANRIDORShopBalance instance = null;

		public List<ItemBalance> items;
		public List<SkillBalance> skills;
		public List<CharacterBalance> characters;

		private LANRIDORShopBalance() {
			IsInited = false;
		}

		public static LANRIDORShopBalance Instance { 
			get {
				if (instance == null) {
					instance = new LANRIDORShopBalance();
				}

				return instance;
			} 
		} 

		public bool IsInited
		{
			get;
			private set;
		}

		public void InitItemsBalance(ItemBalanceSerialized[] balance) {
			items = new List<ItemBalance>();
			for (int i = 0; i < balance.Length; ++i) {
				items.Add(new ItemBalance(balance[i]));
			}
		}

		// SkillName : Value;
		public void InitSkillsBalnce(SheetTable<int> balance) {
			skills = new List<SkillBalance>();
			// Each row name in the sheet becomes one SkillBalance built from that row's values.
			foreach (string name in balance.rowNames) {
				skills.Add(new SkillBalance(name, balance.GetRow(name)));
			}
		}

		public void InitCharactersBalnce(SheetTable<int> balance) {
			characters = new List<CharacterBalance>();
			foreach (string character in balance.rowNames) {
				characters.Add(new CharacterBalance(character, balance.GetRow(character)));
			}
			// This is the only place IsInited is set.
			IsInited = true;
		}

		public CharacterSkill GetCharacterSkill(string characterName, string skillName) {
			return null;
		}

		public int GetSkillValue(string skillName, int level) {
			foreach (SkillBalance skill in skills) {
				if (skill.name != skillName) {
					continue;
				}

				// Level 0 or below returns baseValue, and levels 1 to Count map to
				// values[level-1]. With 3 values, level 3 returns values[2] and level 4 returns 0.
				if (level <= 0) {
					return skill.baseValue;
				}
				
				if (level <= skill.values.Count) {
					return skill.values[level - 1];
				}
				return 0;
			}

			return 0;
		}

		public int GetSkillCost(string skillName, int level) {
			foreach (SkillBalance skill in skills) {
				if (skill.name == skillName) {
					// Unlike GetSkillValue, the level indexes values directly from 0. With 3
					// values, level 2 returns values[2] and level 3 returns 0. A negative level
					// throws ArgumentOutOfRangeException.
					return level >= skill.values.Count ? 0 : skill.values [level];
				}
			}
			return 0;
		}
	}
}
