/*
 * A Workload whose TableName is set to Homework on construction.
 */
namespace Lanvoza.Core
{
  public class HomeworkLoad : Workload
  {
    public HomeworkLoad()
    {
      TableName = "Homework";
    }
  }
}
