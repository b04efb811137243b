/*
 * Gives each closed generic category type one shared instance of D, which the static constructor
 * builds, plus nested Loading and Loaded goal types bound to that instance. D's constructor is
 * expected to call Initialize, and Initialize only succeeds while the static constructor has
 * InitializingInstance set, so building such a D anywhere else throws. Initialize stores the two
 * goal objects and hands the category, with both goals' completion callbacks, to the adder it
 * receives. The nested goals' static Instance properties and their Category overrides all read
 * back through the shared Instance.
 */
using System;
using PelviMex.Utilities;
using System.Collections.Generic;
using PelviMex.Loader;

namespace PelviMex.Utilities
{
    public class CategoryBase<T, D, I> : CategoryBase
        where D : ICategory, new()
        where I : class
    {
        /// <summary>
        /// Shared by every user of this closed generic type and assigned once, to the D built by
        /// the static constructor.
        /// </summary>
        protected static readonly ICategory Instance;
        protected static readonly bool InitializingInstance = false;

        static CategoryBase()
        {
            // Instances of derived class calls Initialize when instantiated.
            // In order to keep the derived class constructor visibility private
            // so it cannot be accidentally instantiated. Instances will be
            // instantiated as needed by this base class.
            CategoryBase<T, D, I>.InitializingInstance = true;

            CategoryBase<T, D, I>.Instance = new D();

            CategoryBase<T, D, I>.InitializingInstance = false;
        }

        protected delegate void CategoriesAddCategory<TCategory>(TCategory category,
            CategoryGoalOnComplete loadingCategoryGoalOnComplete,
            CategoryGoalOnComplete loadedCategoryGoalOnComplete);

        protected void Initialize(KeyValuePair<ICategoryGoal, CategoryGoalOnComplete> loadingPair,
                                  KeyValuePair<ICategoryGoal, CategoryGoalOnComplete> loadedPair,
                                  CategoriesAddCategory<I> adder)
        {
            if (!CategoryBase<T, D, I>.InitializingInstance)
            {
                throw new Exception("Instances of derived class with constructor calling Initialize should not be instantiated directly.");
            }

            loadingInstance = loadingPair.Key;
            loadedInstance = loadedPair.Key;

            adder((this as I), loadingPair.Value, loadedPair.Value);
        }

        public class Loading : CategoryBase.CategoryGoalBase
        {
            private Loading()
            {
            }

            /// <summary>
            /// Pairs a new Loading goal with its completion callback for the given category through
            /// the base helper; the private constructor makes this the only way to create one.
            /// </summary>
            static internal KeyValuePair<ICategoryGoal, CategoryGoalOnComplete>
                CreateInstanceForCategory(ICategory cat)
            {
                return CategoryBase.CategoryGoalBase.CreatePairForCategory(cat,
                                new CategoryBase<T, D, I>.Loading());
            }

            /// <summary>
            /// First access runs the static constructor if needed, then returns the LoadingGoal of
            /// the single shared category.
            /// </summary>
            public static ICategoryGoal Instance
            {
                get
                {
                    return CategoryBase<T, D, I>.Instance.LoadingGoal;
                }
            }

            public override ICategory Category
            {
                get
                {
                    return CategoryBase<T, D, I>.Instance;
                }
            }
        }

        public class Loaded : CategoryBase.CategoryGoalBase
        {
            private Loaded()
            {
            }

            static internal KeyValuePair<ICategoryGoal, CategoryGoalOnComplete>
                CreateInstanceForCategory(ICategory cat)
            {
                // Same pairing as Loading, but for the Loaded goal of the category.
                return CategoryBase.CategoryGoalBase.CreatePairForCategory(cat,
                                new Loaded());
            }

            public static ICategoryGoal Instance
            {
                get
                {
                    return CategoryBase<T, D, I>.Instance.LoadedGoal;
                }
            }

            public override ICategory Category
            {
                get
                {
                    return CategoryBase<T, D, I>.Instance;
                }
            }
        }
    }
}
