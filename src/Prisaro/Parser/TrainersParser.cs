/*
 * Turns an array of trainer JSON objects into Trainer objects. Each element's id and its position
 * in the array go to the constructor, and index is then set from trainer_index.
 */
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class TrainersParser
    {
        public static List<Trainer> Parse(JSON[] json)
        {
            List<Trainer> trainingCards = new List<Trainer>();

            for (int i = 0; i < json.Length; i++)
            {
                Trainer training = new Trainer(json[i].ToUInt32("id"), i);
                training.index = json[i].ToInt("trainer_index");

                trainingCards.Add(training);
            }

            return trainingCards;
        }
    }
}
