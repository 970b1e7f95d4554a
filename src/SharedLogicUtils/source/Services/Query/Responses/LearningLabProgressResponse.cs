/*
 * Response that maps a lesson key to its LessonStatus; the map starts empty.
 */
using SharedLogicUtils.source.LearningLab;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class LearningLabProgressResponse : RainierResponse
    {
        public Dictionary<string, LessonStatus> LessonProgress = new Dictionary<string, LessonStatus>();
    }
}
