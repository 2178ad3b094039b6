/*
 * Fills the statistics screen from the current user's stats. It shows game and question totals,
 * splits each total into two counts with rounded percentages, and ranks every category by its
 * share of right answers. Category rows are written into CategoryContainerList by rank, with the
 * Name, Progress and Stat children looked up by name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIViewStatistics : UIView {
  public Text txtGames;
  public Text txtGamesWin;
  public Text txtGamesLose;
  public Text txtQuestions;
  public Text txtQuestionsRight;
  public Text txtQuestionsWrong;
  public System.Collections.Generic.List<Transform> CategoryContainerList;

  /// <summary>
  /// Holds one category's right and wrong counts, the right ratio from 0 to 1 (fPercent), and a
  /// rounded whole percent. Zero answers give 0 instead of dividing by zero. Example: 2 right and 1
  /// wrong give fPercent 0.667 and percent 67.
  /// </summary>
  private struct CategoryStat {
    public int id;
    public readonly int right;
    public readonly int wrong;
    public readonly int percent;
    public readonly float fPercent;

    public CategoryStat(int id_, int right_, int wrong_) {
      this.id = id_;
      this.right = right_;
      this.wrong = wrong_;

      if (this.right + this.wrong == 0) {
        this.percent = 0;
        this.fPercent = 0f;
      } else {
        this.fPercent = ((float)this.right) / ((float)this.right + (float)this.wrong);
        this.percent = Mathf.RoundToInt(this.fPercent * 100f);
      }
    }
  }

  public override void refresh() {
    User user = Singleton<UserManager>.Instance.currentUser;

    // TOTAL GAMES
    float total = 0f;
    int percent = 0;
    // The counts are added as ints before the total becomes a float, so 12 displays as "12".
    total = user.stats.getNbGameWin() + user.stats.getNbGameLose();
    this.txtGames.text = total.ToString();

    // WIN
    if (total != 0f) {
      percent = Mathf.RoundToInt(((float)user.stats.getNbGameWin() / total) * 100f);
    } else {
      percent = 0;
    }
    this.txtGamesWin.text = user.stats.getNbGameWin().ToString() + " (" + percent.ToString() + "%)";

    // LOSE
    if (total != 0f) {
      percent = Mathf.RoundToInt(((float)user.stats.getNbGameLose() / total) * 100f);
    } else {
      percent = 0;
    }
    this.txtGamesLose.text = user.stats.getNbGameLose().ToString() + " (" + percent.ToString() + "%)";

    // TOTAL QUESTIONS
    total = user.stats.getNbQuestionsRight() + user.stats.getNbQuestionsWrong();
    this.txtQuestions.text = total.ToString();

    // Right
    if (total != 0f) {
      percent = Mathf.RoundToInt(((float)user.stats.getNbQuestionsRight() / total) * 100f);
    } else {
      percent = 0;
    }
    this.txtQuestionsRight.text = user.stats.getNbQuestionsRight().ToString() + " (" + percent.ToString() + "%)";

    // Wrong
    if (total != 0f) {
      percent = Mathf.RoundToInt(((float)user.stats.getNbQuestionsWrong() / total) * 100f);
    } else {
      percent = 0;
    }
    this.txtQuestionsWrong.text = user.stats.getNbQuestionsWrong().ToString() + " (" + percent.ToString() + "%)";

    // BEST CATEGORIES
    System.Collections.Generic.List<CategoryStat> categoryStatistics = new System.Collections.Generic.List<CategoryStat>();
    foreach (Category category in Singleton<GameManager>.Instance.categories) {
      UserStatsCategory catStats = user.stats.getStatCategory(category.getId());
      CategoryStat catStat = new CategoryStat(category.getId(), catStats.getNbQuestionsRight(), catStats.getNbQuestionsWrong());
      categoryStatistics.Add(catStat);
    }
    // Sorts in descending order of whole percent. List.Sort is not stable, so categories with
    // equal percents can appear in any order.
    categoryStatistics.Sort((CategoryStat s1, CategoryStat s2) => { return -1 * s1.percent.CompareTo(s2.percent); });
    // Rank i writes to CategoryContainerList[i], so the list needs at least as many entries as
    // there are categories.
    for (int i = 0; i < categoryStatistics.Count; i++) {
      UIViewStatistics.CategoryStat categoryStat = categoryStatistics[i];
      Category category = Singleton<GameManager>.Instance.getCategory(categoryStat.id);

      CategoryContainerList[i].FindChild("Name").GetComponent<UnityEngine.UI.Text>().text = TextManager.GetText(category.getName());
      // fillAmount takes the 0-to-1 ratio directly, not the rounded percent.
      CategoryContainerList[i].FindChild("Progress").GetComponent<UnityEngine.UI.Image>().fillAmount = categoryStat.fPercent;
      CategoryContainerList[i].FindChild("Stat").GetComponent<UnityEngine.UI.Text>().text = categoryStat.percent + "%";
    }
  }
}
