/*
 * Turns a sequence of flat skip logic rows into one item per skip logic by merging consecutive
 * rows that share an Id.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire.DTO
{
    public static class ExportSkipLogicDTOExtensions
    {
        /// <summary>
        /// Lazy iterator that owns and disposes the enumerator; an empty sequence yields nothing.
        /// Only adjacent rows merge, so Ids 5, 5, 7, 5 give three items. The factory sees each
        /// group's first row, and its skip logic keeps gaining conditions until a new Id or the end
        /// arrives.
        /// </summary>
        public static IEnumerable<TResult> Enumerate<TSource, TResult>(this IEnumerator<TSource> enumerator, Func<TSource, ExportSkipLogic, TResult> factory) where TSource : ExportSkipLogicDTO
        {
            using(enumerator)
            {
                if(enumerator.MoveNext())
                {
                    ExportSkipLogic skipLogic = enumerator.Current.ToSkipLogic();
                    TResult item = factory(enumerator.Current, skipLogic);

                    while(enumerator.MoveNext())
                    {
                        if(enumerator.Current.Id == skipLogic.Id)
                        {
                            skipLogic.AddCondition(enumerator.Current.ToSkipLogicCondition());
                        }
                        else
                        {
                            yield return item;

                            skipLogic = enumerator.Current.ToSkipLogic();
                            item = factory(enumerator.Current, skipLogic);
                        }
                    }

                    yield return item;
                }
            }
           
        }
    }
}
