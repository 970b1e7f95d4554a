/*
 * A request context for getting and setting learning lab lesson progress. It carries the lesson
 * keys or a single key and a status, and the query constructor tags it LEARNING_LAB.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.LearningLab;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class LearningLabContext : RainierContext
    {
        public const string GET_LESSON_PROGRESS = "get-lesson-progress";

        public const string SET_LESSON_PROGRESS = "set-lesson-progress";

        public List<string> LessonKeys;

        public string LessonKey;

        public LessonStatus LessonStatus;

        public LearningLabContext()
        {
        }

        public LearningLabContext(string query)
            : base(query, RainierContextType.LEARNING_LAB)
        {
        }
    }
}
