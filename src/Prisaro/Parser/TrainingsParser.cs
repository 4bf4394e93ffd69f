/*
 * Maps each JSON element of an array to a HorseTraining, in array order. It reads id, horse_id and
 * trainer_id as unsigned ints, and training_type, created_at and skillpoints as ints.
 */
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class TrainingsParser
    {
        public static List<HorseTraining> Parse(JSON[] json)
        {
            List<HorseTraining> trainings = new List<HorseTraining>();

            for (int i = 0; i < json.Length; i++)
            {
                HorseTraining training = new HorseTraining();
                training.id = json[i].ToUInt32("id");
                training.horseId = json[i].ToUInt32("horse_id");
                training.trainerId = json[i].ToUInt32("trainer_id");
                training.trainingType = json[i].ToInt("training_type");
                // The created_at field feeds trainingStart.
                training.trainingStart = json[i].ToInt("created_at");
                training.skillpoints = json[i].ToInt("skillpoints");

                trainings.Add(training);
            }

            return trainings;
        }
    }
}
