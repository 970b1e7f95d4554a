/*
 * A serializable JSON object describing one learning lab lesson: its localized text ids, start and
 * end range as strings, its lesson key, type and status, its presentation settings and a
 * difficulty value.
 */
using System;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.LearningLab
{
    [Serializable]
    [JsonObject]
    public class LearningLabData
    {
        public string ConfigBuilderID;

        public string NameLocId;

        public string DescriptionLocId;

        public string StartDateRange;

        public string EndDateRange;

        public bool isClassroom;

        public string LearningLabKey;

        public int LessonType;

        public string LessonControllerName;

        public LessonStatus LessonStatus;

        public string ProfessorDialogueLocId;

        public string ProfessorGestureKey;

        public int Difficulty;

        public string BackgroundAssetName;
    }
}
