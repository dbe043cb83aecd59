/*
 * Defines a control that writes no markup of its own and answers with a fixed PNG image string
 * encoded as a base64 data URI. GetAnswerFromForm builds an answer from that string without
 * reading posted values. GetSimulatedAnswer delegates to it, so real and simulated answers carry
 * the same image.
 */
using System.Collections.Generic;
using System.Web.UI;

using Evsano.API;
using Evsano.API.SurveySimulator;
using Evsano.API.Entities;
using Evsano.API.SurveyControls;

namespace MelviVio.Web.Controls.Standard
{
    /// <summary>
    /// Builds on BaseSimpleControl and overrides rendering, form reading and simulation.
    /// </summary>
    public class Signature : BaseSimpleControl
    {


        /// <summary>
        /// The body is empty, so nothing is written for this control.
        /// </summary>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
        }

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // The literal starts with the data:image/png;base64, prefix and is the same on every
            // call, whatever the request contains.
            var base64Image = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAX0AAACECAMAAABLTQsGAAAAh1BMVEX///8AAAD5+fn29vbr6+v8/Pzo6Oju7u7d3d3z8/O7u7vS0tLi4uKenp7W1tbZ2dnLy8t5eXmIiIhPT0+lpaXDw8NgYGCWlparq6uzs7MWFhZpaWkgICBcXFwnJycxMTGOjo5ubm5HR0c8PDx+fn44ODgSEhJUVFQcHBxKSkpCQkIkJCQLCwtPHPEeAAASEUlEQVR4nO1dCXeyOhA17uAGWlyrQmtFbf//73uZSYCsdgvQ9+E953uvxQrJZHJnySS0Wn8Es+RAJnU3oqEIroSQuO5WNBPBK5U98etuRiPBZE+GdbejiRjdUPbHTt0NaSBmC0LOVPj7uhvSQPSXVOlXz4Sc6m5J8+CFVOk3I/qfh6dZOVZU7KuW/3B2asCGSj3s4BAEdbelaQiOhKTjVit8eJqVo7sn5Bk0nhpd0q27NQ1DTGX+BD9cCbl4dbemWQAzG7bpDz3KPsd23c1pFPovhLwi03fe6U91N6dZmIOHjz8NPgh5qbk1zUIEpNPDH/v0x7Tm5jQKHvV0DlP28/iR2qkWT0JGAYS/rLU1zcL4jZDFgP8yfAi/UsS5taWY0V92dbamWZhR53KZe/YP4VcKcDOj/LcH7VSJ2ZaQpJf/OvxnvJ2Z7/c+/6t6ISv+PyP89oQqFRl8/od1YkgZfyfkcsb/RpDVmWMlwLTudtzHSlm4ggj3WltrnGGFsi+cuD+JLvXxU7FQpEubfHP8kOqpF5K0H/Tf3PBZ/89w0Zq2cC1eGNALb04fMYg/qp7+gwUhz+uzyXpFyz/jS7f3hBz74hWPKszBpaq2TzD/q63CesJyU1iZMH2i6ltdCLSp2b4QcnYpKh97a5r/pWHwQsU+hjU5oqzJcdn/DdUHn2AkXzroTf71Iyiq5P0N1sDopQDtFTcFJKmwNTZ06czcK2KBas2++c9/hKTyid6mtL6dtVoTxZEbgB68bI5saIwYnrZsJbsC+NmquYDUcenIngm/wqXJgKt2JNNdF2ZCOutc5KhSRASa9+xS9e6AauV2rFxb6kz0Kyw4zVZXjnLiGi+vC3VhCu6GGMgczI2ZYn18EWJ2h4E/iZPl9Z2EzlvZfzaYntCuGD8CGL9tlbwzpr06gnQ7IObsKso+7N5bquvsMt9gHK3j3QuR4LqZG1MMGDsWFJ3Jt7RKBwM8GlZm/VZkdwagUyH8MrS2Zc2kfN5/EANcKiSAKsNFZR1su80e/QRU+K9zUQcdIPDtzjCELlxSwKAsvGvPM9nbhT9c6BK/vCTzySaaDruuS5kGB1Pq3idu6/Op8I9Pbknfv9yhgSn97MZ85WISg4+5Yw0wCd8LnsKjLPX9/CkalpiIiAy+DvMVXK6m0FDnGZ7kLsXgQfR0tDkF4GDG7MdNpkdAKHs+x4dEdvMH0WopyT2dr4PyHR6YijPtKjTOZVoT+B4G1F3R/+weBbeBPHiJO0yCBf1/RE3wLRv7sSB8Kvi9KPeb03beQ5sq0ItOZZBZ01IivwC6rmDCnG13AZm+2jh4VrAOdmVL1Yl2dJsPVib89miyFCwrHR/yEbxUJXxQcUPKpQ0tcpjcSUD4B+JwY/Vd9XgSe/VOf/E6iUSv4Ocn/U14KAR/DNdj/0xNQQeIv5I1gI1llKEBDjkPQp7g5tSKQyxks4VLkZKA8kZgBE5FDqUr+zPvyXoKHyYojQupKCChnu9ZczR5ix3m38HRiOCe7oLEjZ3EIG485gMDA7+gKr7I+tkbPe0KwZ+Xk4DPcdgG+OKh8KvYDdim2rgw5RqTO+aMwhsFgWnMbABPw985FT7KyJwm9SVfhodNvDtj//RWSH4RR8LsmTOpO6XHO7BQPvOOraMfhbztX56cII516JR2UE/NUepcatqItXUFnvwqFazraSPrT59y7fuYUa77NI4O65bPtV1Qw7DowFdz4uBmTua2kf4hbDmQNrgrRU6W8fsi2iTbvNnwk7ZInfUZrEkVJWMxsaSO7VEWemLpetqfshWSLzllMMPilevpLHjz6sOuhRfaYzIvPMpFHICSq/ntXpaSgNtWUbtBn/dm9CjBETYuoY9AL1bch8YZ/fyF54Brd5oQtwkjRvt6hLiRZpiHZwdleONcY1jahc4sQBjgK7kMcizwDjba9MAPMMQwg71sDLA05vPt0nC7BLxvxytE8HQtxZCl8qkyT9cC15yTp9yBO+oVArmZA1rdlr8dcGbXRQhNDFkw4MWdOFe8LzF/m4pgD991HbxcdOIDD+4woA6ZlCfbrwJxUZp6PM+yfAd0Sm+RgmEUKqgxvHPEwtU4o3sp0VxQXPn57ElUDIv1Vy3Ed7DQ9Acon5z2ZyJioXyNDtBW5tsoVyJMv5afVVvZ7K3N0e+eUatkYE3OJ7li2GU6Mdyy8+saiVhoUT9Yr5JUkvqS0Y5qmGDM5EeH+bzEOpfyK7xo2PNs6f2KmBx9c7ZzYqReCbDbbqUIfzTZAbmR4y+P2Jgxdz2IlTU/slzREIqnihWNSdVL/QNfd+RuROnHfvRu+nzMkKfBJVjKlzGIvLvERifSZS72yduIeVzhLzuz74TORcvE6OM8n2yCIdJKwC8pFKodLiH0FzpZflpzcLGHciOjmMG8mipoN59Jnwr+IxGE7yM5fCTrYLoRpN/z0Tv5Qc8TJuN0AtPwVthSXq6l3nKn0rpAs+hDlJ5ZAxKxOd7gmRucXbCuJi9s/QnzgEgW+Z/MUE2PE67jef3EKEt4yV0P4vT8fN9P6mFyOBkxVS80qgPGZqlTKMhatHZjqodvnId6lztycYbIqmT9VQLegh5/rWy2CHnfbnVBvd+58HtrcAEPk1zzRvyrPrqG4Vy+0zQjlLt9AWliJQ60sIgm4NbJhmgzPFSYCJQnD8xAw+K7T3OAJ6u28lpSnX37RlMAiO/KJ+ICnGZqHwt61zujruOSOIm91laMHCJIQh7mn0m/nQ2+XO+FgZ1hl9NcUSJpBWBv7aRDzI3ypfB4AYXB5AMxmBO58Ik1HzXlwu+3UO2X8p2voJkj1PtJj82izAmLDoyGBvfuDuiz4fEgNVn4MTAhRkDiSq4klns3pMP/mvt9oT5T3MPqaWZ7OgxWp2vnQxCTjZn7TPYXH4KCy0R5agphM3o/qx5/Bn90HxMzcAjQ58e+hSQdYtBeaHnnDYeCaLkS5W4S67Aak7uPcoCFbfMPHZW30EJ80DJz7I1egmXhd8A1/6KrfQtDsCUaDT6sh9wFRrq5IUXp6muCnFWDoUhZhl5usxLwLaWxWOs05Rzto2Umg5U6BbbhP1qFIK8gyc8q8lsrbei61N35wPUjTmggC9TUKX6NOQWx1UKJmBPRieDeu150zY0at8zjrcg6aKDK3ow5OFuoDaMh66a4NrGuiSy1TubIclw3g3uVWeNT1v84M4eo+Pxh3S+RgSznORNwqFFWtrbI7JfMOmigyk7ojy3EMn6HxQiQ8dZoWmdma9Bq3bOK3IQnprE5sc92uX+54U+AlpC3zCd4IeYYQ2oB/cax0GG+PhIT1acG8rwumAvAfAWBhMY2vXOIkUWIwId8HdlM7oHWlwxzYssHsvApNZmEPpsV12JcpowtGDnkTVQTc50N5IwTKbgYScPfgT7MDNstA8Y5I2al+hex2oHpUNn7OCwx1uDG1pEXxJRUzr9p9Gs8y2RqjVgmx8hymF8gB4EXBox0sdZ4n+uxWONHEeTVlcKIronojI25avtEdtHaqAoTNp5HLY8FmzHLXsraaEyYXwYhhVb9ZppjdDhpr95Nj+KUbyqI6DEhSoN5wN6PiNwEapcvxS2FarNiPpyk3+AG8BoAdb9llDcG3eOT0tP2s+OdsAZMjKrdy4K9iUVYCLB+poQodEuL27w4k5LJUWelHbF0LUV6h68tBbUOhZv7uFiyj9jaScZYvav0/Ii3cqZMujAXPg7DUd2DRS9cSl5HjE2Cysq2Pq3RV+Y7h2cgpHFC2OsQyMVkD9Dc7jztmue9KhqZ2WGKAPX+BHzPqIM/ikh1v/CFHb8sOEpdNg9x6vIpKbtRb+ULH3qop8LmWbPkWFFHYqSeV23E+kCwmNwy3m4GcdebkqwDS9uH0V+KMijKpPqYkV7hh5jV4QGAHGKhBQCNh/ha8MJ4jn+VPYmojge1epeSt8tT6Z217AK6HiiKTw9gwCmrKshSFXEH5viuiyIy1S7MNcJvMfFEiWp0QIZsPRB5bMVpeVdMUYW9s7HoyyTJBR5n9yRqdPLieAO+AZDa0R6BoTX2CtLaH/cn35Zofn2inkULPV2MceFma3DyMYbVYjbcLfisuqY4gMBckSh7/I1t9upRqX0ITJptwu3KesQXWNhToSafpLJ5hc2TJRvcveER6N1xBb0ZaUmCr+mzKvwxzKSIjYHBD+rhpmTNFHhMPOqMeGOK3QXSmRd6QbKGgpBfhC5NOe3A9ffiesJuzkzwPmcgjuEK96a8l7uWtTCEEjDfMwXdkS8s4mNDhdAnVdIiT6yXUxiDvZ5ChdHb6uuPbUztS5FP1qJTqxcTMRwWDoEGYUtbrfjMBG4ReIQLf5d/WfTCNkURc5kHddwMp1XPSWH55RyVDawONZMfbG6Ucmt77Bq8gojE+pcHKTEHDMwJUbN04Ni8IjPeRAYDGV+80WbtqxJj8QJzR4uB5OkMZpvgbm/FZxte03lArXK5C18CxN5q7m4Aw57NN2jWVzYJMOeB/WWkfAeo/q2HO7+XBgqDFMvSlMNg2Qh15qMQIWD7kCdLdogLUYc4YUIfycKfiML3iRgDBJBNgt1CH14P/qa0s9THq41qAaEl+U4V/RweG9hxOnAasJo/xFOZR6D3VwODBWf+mhANuNnwptkC8O5N++r8Qvihet3nHxfCD0TaaU3CSa7gHrZ0vGR+IA7SjwpZfoSQCO6LfY+8Dr5MGFPfYSEyO+oqiGxvmMFeap9b48NZX3ThaSCS6H5gdArjKcwXKe4G/yhlE+xQfMezUjpM9ksA1nDr8a+T2NxA54CyrcJ5GXxr2rUTrnqS7znmF09GBRq93k7fqxfEwtCzlYqhJFTyjhnvqIPC8tu6PRtcmTYUlZygjR/fauGPgYqVp3tgV8G3DksYZ2U3x2S19v3NZM6r0nbu6r/gdndqaqZreZRh8OfwChgSC1cxskp1WwO2A2qwX4syWpzS0mD3S4oAQE+EPR20DR/fDPQ6a7lOFeG07tGffGsk0X2j/7bybFklsW6DulTjz9BYWHbPxQBeb+F2gVUopaykq+zD++nbsob+Ktyl18UynG8S4/yuEJwNv+K2ZXune1T4h0IHcQNIru47Uk7xPkbtghPn4j1xbdUGVg4wZOlXNmV4oPgwH9oHOfZHlsru0DWb6l8Dgg+x+t7JGxKTSt213yAvvoAT2OSUIhji7MqJlHFMYuem+Ja2swG+BSWd+4eRlwx6Z20BXdgw4ZVCpDOVGwPiYgfbSXUX/iiGH3wVCZlFKx0hOX8mZZRUrVXPZOgmxADP/Pd3KR1PeW+V9L/wOYoHdNL5OleiUD5qgIOCUeVoy7+KomTQ9u4GTLWO0fW3lHX8GB1t23vHEV2HUt7wj0Io3rGe6sCSKO8lkP5QCx5hu4eTsrnOqKIDWn+BYisoe1Gh+a+y/KnrMx59/aY318fo/2EIlTKbezyJYnpxrUwx0TzyVFp9+7ch1Gt+dkhE5DsPXODpt7Z2qdo3DtQGWHvPVE8+r6cKtF91MxOWlMf4g/CoGT3w9Lbrk6Q/B+zsVycbMNHfN5VOIL4gqTgBuCpMDUZ84iCz9j+B+DrItHKdw5SmIumnylWgNogL1ldW21whILlwUNb0LEXk/yKEovfea+Xvx4P8sfpIv3LLUxuCws2HdH7pe6BlnAxhnf18gH8OgvAH58rfoZUY1toC8tffLOgMo4J2htXnwJcGLbdtmfsHMS4mfmQ4TatkpAbj2iDhQwaXFymtqn953NXg0zdI+Fh+jv4lHOJXdacht6HWiYycrCP+P5AfqxmUsFbyGV54faKIaYM0nx8Zg2WP1/KPNJWxMGwSahLtcHev5/7Q4S8gFUvkOBrkarZYfcIG0snHyuuMltoBt3e2+f+b4EuE5+q7nBi2P0bNSS8gpjc4brKGHsN8Uw1ugxJr9WJiSGI3KKVcL3yDe9ugxZR6MTLwe4OWEetF35DVhBOQG7KAXi/aZz2fdJI28T1QHm769jcosmxK0VS9SPQinaTyxcym4kkPZ/dffgvZA7+DoSr9pYYcU0PxrPIOvEarIevntWOlJlOHjxirMuAxD6Jzs1ZPMnigPIDJFaqF4ITNKl7K+wBCfs1mVMeyQoMhbk4ZLpqzev43kL//uxdR2YeP3EKlwJ1Zi1MIRwHMH0m1qsFfM0CW/iOtUwOGm8mT/3Dw68B/eS3eKfZj4o8AAAAASUVORK5CYII=";

            // The answer is keyed by the variable's id and name and the provider's current matrix,
            // with the image string as its value.
            return new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, base64Image);
        }

        /// <summary>
        /// The choice probabilities are not used; the result is the same fixed-image answer that
        /// GetAnswerFromForm returns.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            return GetAnswerFromForm(variable);
        }

    }
}
