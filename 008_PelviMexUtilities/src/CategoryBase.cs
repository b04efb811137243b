/*
 * Base for categories exposing a loading goal and a loaded goal through explicit ICategory
 * members, backed by protected fields that subclasses fill. The nested goal base pairs a goal with
 * its OnComplete callback.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn;

namespace PelviMex.Utilities
{
    public abstract class CategoryBase : ICategory
    {
        protected ICategoryGoal loadingInstance;
        ICategoryGoal ICategory.LoadingGoal
        {
            get
            {
                return loadingInstance;
            }
        }
        protected ICategoryGoal loadedInstance;
        ICategoryGoal ICategory.LoadedGoal
        {
            get
            {
                return loadedInstance;

            }
        }

        public abstract class CategoryGoalBase : GoalBase, ICategoryGoal
        {

            public abstract ICategory Category { get; }
            public static KeyValuePair<ICategoryGoal, CategoryGoalOnComplete> CreatePairForCategory(ICategory cat, CategoryBase.CategoryGoalBase goal)
            {
                // The guard reads the category's LoadedGoal, so the pair must be built while
                // loadedInstance is still null; after that, every call throws.
                if (cat.LoadedGoal != null)
                {
                    throw new Exception("CreatePairForCategory should only be called one time by its containing category's private construtor.");
                }
                return new KeyValuePair<ICategoryGoal, CategoryGoalOnComplete>(goal, goal.OnComplete);

            }

        }

    }
}
