/*
 * Lists the states a lesson's progress can be in; None is zero and the default.
 */
namespace SharedLogicUtils.source.LearningLab
{
    public enum LessonStatus
    {
        None,
        Incomplete,
        Complete
    }
}
