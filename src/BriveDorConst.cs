#region References

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

#endregion

namespace TorvaVel
{
    /// <summary>
    /// Hands out one of two encrypted payloads only to allowed executables. Any failed check, and
    /// any exception, yields cClientCert instead of the decrypted text.
    /// </summary>
    public class BriveDorConst
    {
        #region varibale declaration

        /// <summary>
        /// Encrypted under the same 16-byte key as the other constants, and read only by S_GetCert.
        /// It is handed out only when the caller checks pass.
        /// </summary>
        private const string cCertSlNoMac = "WxOg124bJc1Dn7bdOIuam8Ol0gkj7hRl2LUpzbd0s/W06F5dbPa+FUMupzfk+7AHwFNkKbSnSMDGGImKAaF3J8cVA30uysnadPNQmn7lzncmbivKjmoTnyaiokBHzTVo3Gqs393PcdQqZwOnb7skueFlso4lSrcFXjfaCYAdwae5i8ZRVEu7RyoKqW2E2KwPgV2PGMNSvD5Q29gvIbuziao1iSxuethEXg1gIOvxRkeYNdAwXwCFFEEQiLIXe4UnvBMeb0a61E/C+3besdYKAsEO0dBp2jKm62GwiSW/Vgetir2evCI05wtRtZSAk2+xypJ3W7oMF2uWvIJORCvWzZGBdFmHYZ9N+8h1TJDMdJ3YvevWD0A7fX0YanFg/EIVnuMZK6s/MLxQqPEpc9LogZGZ81WMjcdWTU+tHaneXWR7qoYCn4WBMbux7VsBLc/glcoIyeDODEf2kJN5Sgv33lnHvyYxk058tyZgZHcarCIPdKwRCNxmAFdGTbC/lYZEiqcyRzFKSOgGFMKBtl2P+EZ5ooCJWU9z1fmwHR5I2Yn4jlIONvGkyfFy1hRbP/4TAk/4VIJP9yKRu7Jn0gfAo5y4RK4U9KlNs0+B4NLZczBBdoircXuW75HO9TYIbArnjoyfuGzNwAryxJzYwWFW2mVXs1B9KN81yJFpnOm+s3rZ+XxLRrY7Vr7T9k9LtWtAKcf1bkjnEwn7lzgqbIpk1t2DuVFhgOwcZ+vO4Pl+lNkBspjkJgUiR20BdX6aWaBuO0CjBdRdFR9TmW/cU0oUyYAz/pwETGDTPk0jnKnoIn36muuHuWP4HGOPLDsrPX7YP6jPdREEnf0ne3l3KOho1QitKj9vHZmpDwHxRm538UKJdqCg31mecwhDomuaHI2nlO0KwROllyDHssRCi3m3PFxXQl9cJfRIEO6zJGkCgsoPIxhgF7dWSHI0RuL8nDYVHelfLFelWrWbJ2FX/H5FnTVUNlRra/jsNO+KKZtbYb1saD+r5yQOj+SvR90DGEzeXeBnMe46SR2hQhDuLvoLBOwMZDDNO0UbfLMRZs2lbimzMVA3AoxzmK9m4sgTFvhn+z/pJTKX16EtSzUaIEw4k4WzPKT976o4QZxEUcilKwDK+tXadPNNIpWD8DbU03eezmfXYxUZ7BoYI+Ggh3X/RN1o8GfEUqiKbSi/yGrYerCxFLTa1J2n2b2mTnYDytIK8rUXZxMdQFDFQkOS56dIImvH5sF9YUKv6bLLY2u1ARDiYdJzhUjPlvp/KGoD4soF0baqoij/GcN3gjpFt6p8bfVUaGH6d3Jel+whHwvkH911m2rm0uJrrpIarYMMdkaB3hqDLQOJ9UKzSfd3GN+dzony8o2BoqX3IwGM0DO71Xb4DVQEl/Xa90IZWsKa71IN9Z80BCM83P2znA6YA+kCcyNCW7ao8+DmU45Uku43+92uQFs/ORbxjOakh+26lpF3shvnA34sp5yADb7fvDj/y5dFxAkjI+CwiMugPtUJ9d4i+qOQrTG2rLvwOj1bLtX+B2PkzR3aCDbroJfZZh8MgmjMIKtV/T0stvcMPYKgaaapfC9VAcugjfgazkXZWhMIBr60HAwc5upwCcZy8JPe+laROygVTwBWW/SMITog41H9lHCTSN9hcA+wYqOdoU8Fwg+9eg8JS67iapX39woea7M0wlzL+berfpYd340YK1Q2S91fFxCJ8l3I5uI3t2Fh0UKp4imty8YkKhcQbRUJyiUet3KlAxFWn2ql92o+Rk2MdW4NUwE3A7klsZ/vvhQMsMzuao+1HXd3f0TZDUUdySbqrurCGqEdDJ0QJ0fYlxLQ8OipseyH7fS2C19WWdpjcdoqk5adpKwthGr9SbmNZdvtaHyK6+GMifHy0aP1ppTwoi88xqcrXa8mVGR22RMv8huWKbyQcUMebRFpisQVUyDN6q6g1MGLFI5I77KTmgVPgkADcextM36Xnp3zA+e3ID4kHlDVkLZvi0q2EIsyleFzmPCI0T4e+1d0jI7EajxBv6PPKjYbmt5d0co4GmAaILhL8oh2NDYtrgQc0AHqmJ2ggRGKhabbGlJ8NmJIaMTbW45P07vRaGyIyeiGeduExEnqvGVw92Ld2sK1fHR4G4RQaXZ6i0zVd5bmWyW4oSfQQqHbgDu4NhUWy2YtFP0yQLrH4rBNKyu/sMyTyV1eVoDrxGx1nRWr0cvONzgiVph72qmRKCDmkV8HFYJ+a7OEzlwQ9U4SQ2DL4s6PbcH4qN0AyKzFTPtvZH/VCXcfTDlfStA66Yfw+dYBKrt1EnVVGyv5NI86STTsQ1zreAwhp2XtEffJ6uar+QVd+QFaXCknqvhmsE6rE2iFoxtXaq204GJg5T9mKzK1q+cEkTwMvtvFAvqYLoxmOKjAFe6CMiFOeThuP+YFghVTqT84t9qw+uM1acxFWfTSfSFicujlVRnzIq1ShsHlyk8/XT7aFKlADRLmq5rdlpESdh6rVID+jSQuboOncOXZhvDcYb+H+JjjGhyXOj1ihBRvyIvgz3vySKgIJmNx59FBIi6QcEnwmc1wL7w65WPgpJc8E75eGnQqr6QuzUdgfpEi85iYH9FOXY6P2tXGRPB23tAQCukMoaq+i9l47zkOrb0j+ZwYyUAkEecDpZVrqNuE4MUF4M5QtzkRvcL2f0It+93AvuSzk0DyKYdVRi67yIiSU7Cw3nrghNNAb8C5eFA8WpVkb5j/lbF4A6Ne6NK+EtLhLspVicxEjtFPaCf8vzdt/wLnfeGQLSPvb+bOGNJ8jI77eTASiTyfBLwxnt5IYp+vI8zLeZ+yhQ7YJVlxivinXqoU+kdGHJ1wY7W1AWX0MjzT1jQPkvpIaU6NXACamWQ7EsBVfnVeSkHzj+xQ0bkVtGNeeQmpA2wrsq4oX3VYwG6RdmMkVlvhB3beOD0piaocyhShPzTvkbp8SO6HLLpWgHI0hz2wZFt6ZwfaqMFXJVW+a81OXaRMQyki4El2va6FdkXZoby1XcxTSIkvlHNp5Ebywr+FI+5IR73h6sTA9Kr5BzYyc03P3UmK70qnLDfyje6LQhmNzc/lSxx3ByLUxcGW/k4jIUqQgRBqt3A5lD2+ohdUr1p5YHZN7f3juZ1tHd7BGnmzAXYgQH5Vg7ToaiRkEwMSBDUaF3DT1UcjbOAFbqknAajngNRLzGu05LEhiZkcrBzwb85Ekabcr/RSt8xO2AeHiZ0R39f2OZTp4HrI0XFloTeLPkFMa14ZGUfVAdZ9MLbidSG+4VtSaeu+iZvGpVu6UmdqOpThCbkvHJfQjaXjTavU8r/nbIf8Af0aNsXlhx7gCR9XvFFXqSUnejg5LeYV1ivaaZ3yDN1ZkqvVC1jCbMOly8PKkvhSxwpnhnNutRHKd+CsGUrkyQ3lqXJ9ZOPXTKZJTHLbEM3EEi1+49c=";
        /// <summary>
        /// Encrypted under the same 16-byte key, and read only by GetCert. It is handed out only
        /// when the caller checks pass.
        /// </summary>
        private const string cThumbPrint = "6trIr6gBFrqCJxXBOYjK/vlDRyv/v2yS6miA30s8xdJLctuayVDpEML8yQS8FI7Ce0ByYT4RbrgPjoDmLmB1uj4tJyTXl/MAu6z5NzvBe8VgNM8fQ9pICcyQECtEa88jBkv0pmwcMC5TCQDbM+m/js1XTJBJod4RBU8PaRhh0ZhCSDfQdv/A4Ox97LlA57KaBmJOly4Al0xJdYM4QDsK3NsCzlKVVoopxead4IXDNryW9QkC7bXGPpTe6ltzKL8oRFUICPn2GXPjPL8aXXIk1MAAokwwvdxdkHRUmIRhGmz4rMlsecs1awjEqCaLtCnWzvDX1OgelFtxcUOOJabMtUox4JU42BYMQ7IJMJsQi5Ltd9f1d3tKOaSwCb9u+KpEjHuxu9eMmmrdGP7E+EDAb5ccF1NxSNZd4hcq07pkiz0nTs80kBThd2hi9sJHRigx7b1lfcGaO4r9DRYnUCBvAHGIXay6HUEYIcr+wApflRFZM4Oq9neFnqwGNxRuwfHj8DFinNRVX6k6DamelPJKrf+C6L1kKA3XPlWJz8JasGnv/QUYVKqg5WKX66yvekWCFuQvKSF4hmIYo9f1xCbbxubyotGKHAUXhnSulYWYpZcKks1Ao+uYS6ZcRz8T7EdJyObx8Al/UpqEU7wLUtTpft+3wQ0JMLqjxQSL/EAetfuK0LoU0SWFf/GySQDgb5hPsYcIblKQwpN//g3fhOjVo2f1t8NeeX/r+CInvoUsaorUKq9GmkKyAup4UfbjUd4yH4kb82KHySbshpoE5DMKzxyec6cYMxn7K0xI8fYFvZ6BsAi0d72bR/hwQEujuly3kJP/iDXC4csDVwTAyHP/hGzKZROXtKhrYROQO/eDppNJmSgo5sMcHGGsfbF/c6n9OMcZdRYxFWiuX73RrZm0gIIOHeHWk9uq/8l6Itx067swlyGFUjcE+s1ez0Kjz4qOnasBy/bcdMVMu76UKiqraE0+2WJaP8xUkKJATfokcpc5/QSv8Y4KSDe4XfbzhW1PSEJ2yY0junXjaDIMUC/fpi6Bwvca2jWE/ZEvuLgzJXSgryiTxUXs/Q3oKaUJuj8xQ6N6XPzziKYoUj8WN8f40i6e3xRPHzsJfk1TLqH0kn9xhDgffzfquCGZSVKmGYJCmPolN5ne4FG1Gea2jB81TGQWYwXSMyMThLczfLu/H/AFC/IPPHam3BcPOIFBkrz6mfsOxGbddilPmZf0Ecz3fm72xTSE08qxnZJKJBNjr7Av21zhg0AeYTbTiM7eL/zfoWmlfl6WNAE58i8bC3z6myPz7TnPR8x/ZcNjlJ/DND37+rPDnp0mfsd814Lvn9SGtFIdCZRDNqH3x8GDmWYGtPWtR2gx96J8us/jdhubr2nLEWs1KTSow9DB/ozV/8zZulICAetM/WmuEtKfjI20Xd17TV9NEYNs+JUXRSl7OkoeCh7yjgsVI4s7heVRhp8J6WOufWtbWSf5Rc7BAVIOE0X8rSgUzpz+et/KEsRgsa4R8KReSNqjVuJW1lPQFMAxGJLVT6HrXxCXr82+7UE7h8AOTRtr5hr+Q8hFO938YXZquvW6rdb2b3Kat1nd6CjPIy6Lw37YZoLArvAVtQINJHJBvxS7ET/fn/dcXkC7rJSDOkVxgs6Ke0PTubsM7CXjOkITqVT4D8ozAa7bdN7vMXuEoSYfsRvA24RwLD3EHJM5dOZFyMytnjxRCX1Ou5RQ/hHX20yecXp4P9iOx29CHoEVwdqjvZxpb2HxhIAbFpKOossCZhmOyKI8auIMz2Mwye7f4b8ad9t3FxlvPp7s0XFJR0dOjTx2e3Oe3Y8AhkqBqujJJ8T2SruYvic18ApP48fdDmBYSE+fhsuORO0PSza60eyjV0AHk37EAkpBNnfCzUhKEmOBmdRKmw19tKAmaBSLfPa+IZ+E/wpZ0iYDrpkYKp+EbaavzKNLSFBiguLKUqSlCsrXVDNoZSJq26weuAg+0s3t1QOSgpUZCzof8hzKimTHGbvUb2Am8kTeJ/RRzMzk/8FcR4MLqsnWXzYlmvRLtpk7z1IzxlJzjnxBBWUO5IgZ9RQc9tb1Jw53nwhDR6BCzyWg2dqUgk/OkE4lc6cd2V5t1VL2pRarETzqOX2fYE6i+wxCWN57+FTXIuh2Z2dyRICnhe/DJShzGIxsmYpG4l10uI9WazPrgD0kO6vwQq6ZK13UvxE7WQltHDcReQDPqVrDtI7CUj6/+EWEiMnDcDUeJxD7of1B4NXxhipLA0WUpceuY7Dw7JmOtXpVAgfJFXAl8+mlYp2Lnd9nRzkmgJj2Wd6Na2dHQYXePUzbHOiDG0CCLACJgwqLwP6p4/WpoQlGAqybqm2w+u+Mv8oryknmLmPUMJsiRSYfpjIf5Ucb957qU+NI/LY4h24RTui0muriZ6Fi1Tby92Jeysy+gzPmRdmcP751zgQbZEVUMeeuKlKDLiyIFnWiZnFITEM72u+Z8kfHaOEav5m6dWsF+XjWadLR/21qQPHmIqLtTDekJgA2KGKVWTHMMT4T3SyCSJNa9YrEI/BgDDKwQg5UAYh4TVOr624l8ng4Cdvw30ZHQIxYmrGU2rH+WTIXucV17J4wSnf6rk8cSBiGrEfDB9ia68ojgDxq8Vzh94nOBvm9p8p6nGTafI24lynpZagvn6WtI7xryevmOxXtjcxTsMeh5qy6ZRLOAYZrAw0xRozywHXLi3GuruGx85voLTbBZD88XBYHchXq2x1U8NBsz5OV/LsYZpN15tH/1KPCQxlpZ1Rc1gey6snrByUcLGC83c2lfri34dz8AaWscWbD/nwLPGC4vOZAEYPBAn6XZSE4unxLTszeA3eHUz9cJ3GyVukuC0FAuOjbQPwwACUCLUM9ODAkvkwoqtzNtvFItTjccniO3ZrzRxIoirKlBMKunkdWmPXKkno3l1hMv4Byx9QGrx0wCvWFPItx5ek2KYoh5V+QXaJEvFMG3D37Q0KFCl70w4+qxgbfAwijR7qc4NNgwIg+xvBjScfN5tyrQSFHPmgUSrUxpePzH2h9PCalvbZuDqLku7XZPx11j0gVcRPYIhZS0HEcuuECrVahmMOl70MslVYNfsumiK58tP1Vsg7IR+2m0hhL01LQhOGnG83/mCF+6WR28SOydJlhaGtHQLEDPxA8s1+jhZTOAfsK3s3llOi440QpwL/d4QE8TrJjMy9GUxZ5NWYGEaQxwkEgx5wHbRu6OpAtPV7a5pVKBqSzeQv3S8ZwuGcOeHcEsjLhioUEpW1m0omB+IJTQq33Xdf9WMYNF5IC4IIl/xo9HDEdQffNRxbwBcdJ/4G5GLd/dUlIN0pFC97sWoVfz+mRLkAwnoZEXgYI5jCj2hKnru/VSpZ1wGIyCcMJVtgTwGe8vY43ojYmGcMph7APANgBIDrjosiWA6juhneBPfnT1quaUC59/CvACVud0pwQzCuokV4kgi1oGcM7IO9a84dvxR7QkW4JkVm4xnyGAuU4mJ5H0pMD52mYNr93eNXEDLp49baYIVL1rUipAoybG/D4Q+ogwRg9pnaRLK8yNl9ZA4N8ZIzEMmo/meVkU+Ta1AZCBSbAssCk41zoTfCvJipbhD3Sx39St+9E1evu/pcK8c9PaV15Ee8gPcViohUAfyCBkK5usWYF914oSF6Hh4sJihDOIyelyuDFMmLUrlIYtYQ5j7OLhudKb6ylox1g6fvmwiRpONyKYb1ClTvW9TpmPsm2dMiMZbmCoKZbL0tDR+QEE2/lTL+sBPt/FNtyR61PvI5MHxbwfm3nZY0ONDheN6JExl/zqTPRVqceV5RhaL5entZeS8P4rUw1Y/eEvkoU4dn5rjwUHe261mqqUHCsnElnUT+F5SeKtNIrNrUamIWUQuJvAogu2chdj50LkfoPC3M+9u0vISuLiA36QOboMHNDbVAwQNSRm/nsKk2fvM0UEf9RGGhtbDtM2saqqNIrVkdAYJdgmdPqj+58tj+0Xw9KTSboa2jmLNlchwZiRoP8SVh7mK1myR8xjoxjNdJRso1w5XY6wHepvaLP9xTggqBCKsLUAe7oMc1nNv00Ty6uLd4amrh70rXcrThZvHG8qxVE9e79WW9RbMFMXHUVMX37Czmxz2/qGrRFxyzjYC6a6a3V0MWuWp+DkjTDxiRIpWOLB3Lo4Sgzrp/+ZkjRwiEcKDdM8G5cHwIIAyoCpOqzNl5Mmduy5pGZobWM2aeg5zIbXqA9qZqPk8z/AGFST3vOSW9aBtOAGhfHyXQW/VRucYC1IICVH8jpvVXwYfc6W9Hm4VCo8kwgQcP4KtYyAb48wOqHbnoMkhGPUtfVhnv07Pja6u0G9CrXy5IEzPSNvLUKUUEZcZoOh36+4kebquuENChQP14woqqxJ0cDqvp0OjU2UiegA4AUSAm46MDMskMjmTelmNsJNZj8WJmbnTd4mbkeFS6fAayB8JUl3tEgYvM/b/yK0LG0xd/+o9SKQQOOx++NB6S4+mJaXms7xAaj8uCuuFcWsOLCzQtR+q4W0GHkMtVlr4H8KNoEAR6IZxOmIqOnd00gbPS8mwO/9f9Z6NJ13PDR0GOa6Qyk7Gtbe2KII/xklsadkZNBLcZFtDFc1/BgKcDahR/TRkHfjIb7GMiZuB7CMbm12sNlsc8usn9guCyqZzemJR8WAGcd73y/yHDe/4hfYsPjmOoE9pLEIRDr35PBJN/TDAayVhkYGjkyqpq23R1YZywolWP3hJ/CfpXA1Hlx+/c1z00SvKIPgfNxkThc8NHKlqLtjJwlCIM4L1uXb2gqhQXx6sE6SmP6M1RoXYAI0QOerb5Tfo904aLDNlt2q7dUHkCfdWHpvoJUVLkGvvSHc/E7TABitKi+WCwkr6PtwXRgOTjPjHshwMReMlHc191rmTLM0zCpa6SWbU8sijBX0+TOmuKpaZKWQlBTG8Ec7I7qP0CjruUvFKKpbIUTcdFBZaCPJNMyXojmcb2RdMjA5jYR1VozeE0YT0v/6ycobnu0oeCgo164A7FdS3H7CSn8v6xi3zDL5+ggqKzbpVHiheHzcFz+NEhTTIp71q+sZdFBlsmz8G33BOgxhly05dVe0/5tc4R3ERmgB5NWB+eH6NOUqVbXWk4Sht1T1fREEdcv3ZQJycim7zSP0FnMbnUi00mktH95zXkviaUVhsCBmg1ZH76iJQZWF05Cfgl4hNPyjrKI6CifuZL1BZiJEX+Ltq68tSpCyDdSJq8Qagtwb28kJsTkObcinfOvHUgTBTYWiHIAFBWTkMV5w3e3HrllfpeoL6/A33dAxHSqrAeuKpWo/IPEQ6SDYhfgXLxF0vKWIvCeBhI7rXKvYjozgZukWOFh34n2OWLUKpyyR4pxEaYSrC09OdelIiFEFnJM7C55TVZxTlZG3/h3+wRZvUGWSRDcuQlfelChMcebaOdpOEsSbgeb9kBDgBNgLly3D/x9ylxCzAeN47gQrxUvYf787qPlH+5mvAtFsrR9P9YyNugBGVF162HvXDhtg3FbrHvwcFpr2kefB3I8b5tTnSZzweESURTpVlxbF4/tCKNCHwqEiiKhYvo9wHP1dH2OCZAOUljK9U3Ht9sYkG5FxQdP2p5egQyDeMaaLyW0RNJiZSY0srelecZHF2XUAwchQ0OPm+YqZpRdXaiT/dBDlhV12kcVxJ/1sKHFvU9hBN0snq/0//y+tkquqF3MnPvgfFAe/Qrx3EPaaN65fx6g/pNgnsCwfClGIoGnN3rgU9GVji0kJD81O5MtS4aVG7OX5Yfge77ATU2VVQdJvHutR3enTOE89JfCLbiS4CxtzYDIdnLpz8YbdlPVHEByuM633vB0HADevh4nnPkV1K/upz4TU0dmn6w+xntNZSmRQeHu1p581EfVcwljgtIxxWHQj9ejZuv9eWbdXrUYSyB/rKSz1gvacDUc0GDQ8g6oTtruORTOqq75ebhRE1VxH9XdyG29bDabOhLD1lGM8Gs281TTmKYGnz5mkIGydkX4OlPashpS/GhZFqBhDdQL9vHNpliNabH2LBi0YPCF0BrE/jQ8MIZ9Lrbn3PnTZsd6mLNcuQgqQMeeUZ183AVH8ng04S/42KgcRNqvZ7grVLupamSJR1x7psx2gam8yBNKTdhnJX5WhhSOguyABVKUg6zZgi3tBuLeYXoZiSRfjm8y10GcdDglM+Rdqnkq3cDUI7IhPYy424psuc/2ZFIsaUE79fGvm4jhyrI3wVw7b+7RKaArUuNAs6+HnFSo0vDpJPQfVufJspTdw+wl4e7bYlPXXL3Wx8vFv+K+ZV/EIymkzC7As4ZoFwXJD3NuwEkNB2MiNHWM2dGca39+te1Rpu4QZLbo/HD35Kg9uOcVYI+MYxOrFd1Y1ERn5ZddhviiQID5PrwNTbkuZ5Yk+6fKR6LDUmT5mhjIQBrL3gzZEj7TRyhqjOTV0EhiAbuCs5JzJ0WhFVmJlrHHA/cMiYRvXWgYxPNtWQ3uN2CS/K8xyh6Ni9b8bxWNLKtivtyE9DqWz2TjVis9SijSk+z6WN0J1vGHejqo8YXAT0CoN9L3wkXPUFJVF6RRNWSAGNAeRIGbCMRNmFJnoptFJRzECGzql2UJln9m0K2OqeOZjQ0txxOB87EuhXRb8870taerOqlLWEAA+PvEPMl066dK4XNybMesQ9hfRDDXbo4cDJV5LCV6UCP/ycXntQEKDBt1dTFy53l1wVYe7d/wvUW2ganlABHBvXwIxApkpEwoIdMsa3dKnnA3b8GuMPusHIIfPRxEPZVaDK8AHzbgvqUeIlQNLGOs9DRUXjbrl3lBZ2tmXJT7dQ9bkUd7FS0uY0w1Lt94oxIcDnId6icnWi5sfazzCDy7REt1quBWTiCcNtFN6TzJggwrG9/ITvQzRZq27y8hcGhONtsHH3VEn4KyLdmPUJeiUaazNHo9qa+NHEWA+fxt9I5GB4hiMhvpaY9Vs6tl+bWwAMyLy2A+VNB2WY0ouUptbObibrlBJtTtlefGaIBeAlJGsbhgYYVqdmVwtWuRnOUtvLm1F/Jusa4ofklnTuxFVVJY6mPTcAaTcYaEwMlcMafoQJ4oNIIyFPMRqCUVDjloVQP8d+Os3wFTNl0eplFccUV4qimlH/4NLwpYutITQAWB1u9JsXi11RgJM23MLdiXOXC7SJTaVx0h+B2cI3W2Th+Su73vUCGKm/96Ci9vqCvffYHcdXlY8A7gBQzPRU6/YNrRJs/F8gfcx7US9bGLJ774ABwhgK6nPn83OEI13FSazlnZWvdsqoAM1+2yEt4FaZkDCCm8VDX2BEDiT2f1rQK2p1VdtN5bEKXux2AIgt/nnZRyyj4Scybqc7RAqsl2ozTFxYKX7s1IidTezZYplT3RG+BVojc+lTmm/dR4fJ5Nv3TP6VmuQBFMkGYuSdn250qCwveLYFzbreVab9px24HUTMtNX4GBE8yJ4uavISjEGJqt1BHenrpSHqszNKkGZnPqqwb5Mcp9o1RSAD1540E2QYspv3UZJ7f/S85+KStJqANiYqXkKVWyOotQdFfiMpRsnmtpcTqgUnoaLBWM7E0wpHe2KqeDas5VMSj5pRNUq0YR9HjdxURXp3Eg616tigVFnTRQwee6nl7Rm2n4jXB5mHm9TupLmspnyAr55BLCmQdQlBQhlT51kpPBGyBTmtnVNa9DpzbJPqHurlK1iWJbCfa6u28Nr5IpwO0/UAAaQdqsMXiShNpwQw6plNYZivduXrFNjbEJq/pS1llLs+0K1CCxkKDCKff7veVIyQqYNI1lsfxCDEfZwh/XVlAyb6oSNg2PwZqrRuPpXwflVtelK/5Q9V5IqajAAxBJNnR+1vnqnDb+EulRqpB5BfgRIQY4i0NUlqNOnKf6pU8QujgQhbG9uofz7RfhZ4AX7I7DEUQDo2qx5+TXJhJiAH+KWKmlzuQmtmAFGvBQ/HasjTb+IopGUu98nTUa4Su4mmMVb7ufbIGIq6eVtztSoHmGCWlsxeOPWuDBMLpYvi8/tej0ft1mKsL/2Ww4NvcziGNYZ0kdN/iBFVAhKhYwERA2CTb464RE4vUX72aJ3+zHtQ==";
        //client certificate returned on any suspicious call
        private const string cClientCert = "z01QQXdNRQF6TURNS09QQkpUVAxSUApSQlNVTkhla05qUTZGVFIATlRZVQ5ZU1dKRlZGRmhRMQZQUTBAVldtZHRaMmRKU2sxclNVTkhSRU5qUAtAVFIATlRZVQ5ZU1dKRlZGRnhRMQpDUTNkd1ZHY1ZaMmRuUVVGTlZVVktTVAxaVQZGdlNVdG9XazVDZG1OalFARkNSMDFQZDBkQmFYRAlVMGxSVFVSQlZYZQpVVmxSUkdkclFsRm9iakpQVQRoblltAm5RVUZuAZBAb1NVbDBRVAh2UzFZaAVqbDBNQkZSZDZaTAIyaG5OMDkyU1U1UAZ6UnpNa1lUAkZOQGZXUkliV051VVVGRFIyRZRTbU5DYVhkU2ZXcFlaRmhPAnpGMUAyNQNUAFZVATNobUsySnVTMAxQZGtaSkx6aHRXbTFQZQdKck1FTTBUQmRRAkVSQU1tAVBNVGA0U0RGTVlsaHpSRlZ5VDFRYU1tQDFNMnhRU2tONFMATlVkV1ZAZAxAYAZXRZBhAFZ5ZFdoVldXQQlMM3BoVVdSAlQANTBVRFY0VUdFQmZXMVRAa04xU1VAV2FtRk5lV2xTZGtAMVZFTA9ZRQ4zT0RKT2ZISZZSVkZaTTB0d2RrAXdiamRKUlROVlpVUm9OVVZZVZZAUQ5sAlNZV05ZY0hoAANsTlZAbFZNY1U5AmR6TkxaM2xCUm1SdlpQZFNZAQZFY25ObANDdG5VVXhSVQcxRFYAVZRNVUZrYmxGaFRXZDVVRQkyY1VZVGZUaDRZM2RTU0hkdFdrSnZOa29TYUROMVNqa05XVFYAVDZFQ1RVUZZSRQIzVFZCQlpsRnpLM2x5YzAAR1pFbQVhSHBIZQVsQmNHVZNibk1TTTNSU1pXNXZTVVo0UZNASkAyZHZAVVZFVlhONQ9QRXBaMUo2ZUd4M1YAb1dVRAxaUkVoQldHZDZZM2d2UApGR2RQZFFPVkZDVQZONU5AZ0NAAHBZUkc1MAMAMHdkVVVXUXpObU5XTnhPU3M0AkZrdlRHVmFLMQo1UkRRAFdXSmlaRQZhTkdAcFVtdGtaa3h4YA5ZclNYZHZZVkFKVQd4d1ZrSA5NRlZpZAxoAGVVcQtiVkZXU3k5QFMySnZOVzVZTVRoQ1N6aDVRbQYxYVVsbFRXVnZXaThNVGpOMlprZzZSMDloTDBGdmRAcDNTRzQ1ZGt0blZqbQRNQmg1UVVZR05XAndibmNyAZA1S09XZHhPRXNDVFhkQGRUTA1TQk5UYVVKUVZIUk5OVQptVkhoaAZXNU1kbFZ3TTFnd1QzRlpPRGRQVG14clFuaDRVSQYAVVVoAFpYbHdUMmx2U2tZclVVTnliAGd1VGpKc2VAAklSalpzUVc5c1RHQDBhR1UzAkhVRGQxVnliMk5yU21sSVF5OVliMVp5ZHpZaAVqTmlUakZQAldSd2VUUZZOMUpyYVZvV2FQVk9TRARZV1dsQlZuAldRV056T0RKbVduRmxkR1ZoY0hoU2RFaQ1iV2xHTAxCTlVGRmxhR2RaUVVAQGZrUVphamg2Am5AQVRUTmtVVU5pZQhATVpFUkRaalZCTXpsTlZATndlbXdhU0c1MmQybHZkRlV4TTZKd01YVmFNRmhzUVVSd1RFOXVVV3B3TA5ZU1RuaQ1kSQ4zAVVNSGZHdQZUbUZ2VlRFbFZUAlBiV0pZYml0UmFQaDNZa2cyTms1VVlrUkhAa0o0VTFOV0AzSkhRV2h1V1ZONVZVVXRSV1pIV2sxVARuTkRSRkZ6AlZFM2IAZ3ZAM0YzYUVKd1ZXUmlZbHB6ZAtaQ04zbDZUbAxYY0N0Qk1sbDZSMQVhVFZkR1RUQZFZMAxNTmxGQFpuZ01LQk4yTUVZNFltUXZSRFVQTVdKQAIzVUxiRU5QYURoRk1UVkZTVGRVAm5AaGQAMApSRFZ1V0RadmRFSXpTMDVRT0ZAYVNYVnpUVFVIYmtsNk9HVnZZMUUyUVZaAQ9YUmlPUzlpTmpSSlNqQZBibVZ2VUd4Vk16QkZOMnB6YZBkQk1XRZZkbXRSUkRab1ZHRZZORAxHVQhKa1F5OXRSa05SYzB0T1dsAZBlbXg1AApBTVZqSZFlbFZyY3pFSVRXbHlSMAhuVFZAM2NFNXFPRUZ3S3prVFZHaHNiVTFoUkRoQAZHdQVhRkpZVFhKV09ISktTalpNV2tAQ01rcHhNV1F5Umk5MlZ6RnVXSQ5FUlRCQmRrZ3phRGN4AAt3M1NGRZVkbHB5U21Sd1kzVUlSV2Q1TUZBVGMyUldaRnBSAkU5MlNFVlhOVzFrAAxOMVptMXRibmRZZVhsdFl6SmxUVFZrAZBkNFVYAZNAMmNAAVRsbAQzAZVZbXhNYmpaMQ1IaFFRamxaY2taaFRXTnhRbQ0zVDB0a1NIRkROR3R4TApNTANIZGFibAh4ZVhBYU9XaQZURTF3YlRkSVNAbGphbmQzV1RoVFZrTZRASQ1ZUXpkdAVHMAtVVTV2AlRZAFZUVlZAbXAAYmpZMGVGRlFhMloxUA5AclZ6VXlRMUQyUkhaQlkxSnZObUZ6TA1sMVRGbDBTbmhvY1N0VVYzaQ5hbTlyZQhralpXTnVZM0pZUkhSc1drNTZUMnB6VQVAM2FHazFiVUZ2VQdzQmNrSkZNa2x3ZUZFcmMAczVSM1p3YZNFQmVUVXZSMFZZZUhoAFpIcFRPAQpYYTNkQ1VGVldaMmRuY1VKb2QAZQNhMmx3T1hZM1oASm5SM2xHAZFASlFrbHFRMHhDUTNkdFUyOVZaMmRuY1VKb2MAZQNhMmx3T1hZQlFrUkZiMQ4zY1VOMFFrOG5ZV2ROVkVkSFFuZHhRMmxKTTFORVlrMTNVVVZOUVZGblNVUk1VVzFQV0ZaSVVqTlZRQmRCUVVGRloyZQpRa2xZYkhsb2VTOTVaSQozV0ZCQANURUZZMDVAUApGd1pIRVRkAGR3U1dZbVVGAnVARXhyVldSQlFUa2lZVQZ4ZUZZclkySXZORzB6SzI4aU4zQmtPVmRMYAtAAGZsRZZObQZMTmxKSANXAnpNVFZZV0VAaARrNUpkbARQTHpCSlRucHFVbFZzVURoNlpUVZRZVGRzYlhANmVqRm9kMlpvUAtKUFMyMUlRMkpTY2pOVUsAdFZNM1I1Vm1vd01UTnhXVQZaT1ZSS2FVRlBhbQZAT0dATU55OAFkMGxNUTBsNFFrYzNAVmsyAAt4UVp6AkpORU5yTA5nR2NYcDFkAGQzUVdrAmFVVnhSMFQyT0dFbVlqQnZhbkphV1dSMlpXaDVia3BqY0ZGTkAAcHpRVkZ4UVhvUU9VMUlXRFpPZFdkR2NpOVZPRko1VDZZRFUAdQNURUozVTNVcmFqVTZZbVpHVkhCamNGZDNiMFZvY0VOcVRGSkdZVXh5Ym5ZcAVqaHhkRmxQT0U5cQAyQHZaMXA1YUdZcVZVVlpObkZrVQd0d2ZARlhhM0ZTVkRaQAF6TUZZR1poVVhaMGRVNDVaQkFZUXpCAQ1GbFRURUZ5ZUZVTFRrbQdiSQ5tUmtsAVluTZNVblVTVVdaQlpIUm5VV05RTmxsNVpXAm9XVzFyU2pScGRrUnpZMlZ1VGpCQmVtdFdlR3BaZDB4RVNYAnZObQ00VVRBd1FqSXpMMlU0U0ZrQFlURnZaMDR2UmxGblFUVZFXV2AAU1c1dAF5OTVVV0ZqVZNGQlZGAnZOM3BvVmpaAVRHaHBOMXBUVHl0TkAAbDFZM3BvTm14Q1dHOTVNR1k2Y25AR1FtRlBRMAAyYTNad1RASkZAVFpNVAtGQU5HTAlTRlZQU1RodVZVRkVaRGRzZDNObVlXdHpaMFI2U2pSclVQQkNRakZqZVVkAVRuSktia3RTVFZAdlQzAU9TAQYzUzNNQFRARklOQmxoZGxCQAZHazRZbAhSU1VGQlVrdDVTU3RIUTZAQVV6QndUMFIAZQhaMVRGZHdZa0VrTTFSdlRuVZZVQk5AUzNkRFZVZFFaR1ZtTVdoTmFraQ9Razl2VldoT1ZIVkZUR2h5TAtVSUsycDZia3d2ATFGRlVXbGtNRU42YZZaUk9FdHBaMVZsZFUxUFl6aDBlVANZY0cxQksxUnhXbGNRVTI5cGN5dDVXbmNAV1haMFkxUUpUSQp4ZDA4amNFcDNiMZQzVVhVQlQyZGxNRTFyVVhGamFHVZRhMQVSYVhObVZFZHpXQzk0ZA1kaU5ARZVlRzVZYAxoVGVGQmhkVlp5YUZAR2RVSnpkMmtSU3pKYU9GVZZXAQo2TVhGUlYAaQNaMZVrAZI1cANrMVVORUp4U2s1VlpUbDFZRzRQTTZob2FuZHZZMZh5V2sAbllUbGpTSFpLV2tSd2ZYVURaVQYzVQVRQloxRAhiMVZSTApKV2NARmpaMGRAYzBSRGVAAk5UQzl2VQZSMGNuVndXa0lKYm5Cc1VHaHZlVUp6AlRKdAZrMAFMM1Z0VQZoRlNTdQlkamhMTVcxTldQSnlURGNYVA5GdQ0AUkhSbFI0UVhNQFZIAkxabUpGAlRAa1pGSnpObU10AlhoUmVVQHNkV1pIY0ZOQGIAAU9RbXhQTkc1AGZAZFFPUzlXYzBsT2N5dFdkV1oyVmpad2FIbDBZa3R6AkVFQU0xVlZZRQY0VFhobVdrNUhNAGxhY21KNU56QUVhMU56Akhvd2VHZ3ZaVFZIAlZSAAMAAmlXRzFYUZZ4b1lAVmpSRTVoYTZoclYyTkhNV1pQUVdkQmNHNDNlbm9FYmxsRmIzZFZaMnhZYnk5UmZrOVNZbVZtVG5oQlIxaHlTQTluVAk5U1QzRnZPRTRIUA5GUFUxQkVaa3BpAkN0MVZVMQZUa3h3Y1hKAk1IZHZNAQoxAVZZT2NXcG5NVXh1AVN0UFNFdQViM3BVTnpSVQ9FTnlMQlo1VlhNU1ZrTZRAMnNqU2xOVFRqbHZRbAhoVVROQVZVRnhZbnBUVFZsbmN6bG1iRVZvVQRGMk5FODZORzk0AlcxSk0yaFZUM0ZxUmpGUU1QRnFiQlZqT1hKa01rMUZkakZZZApsAlFrZFNiAFIAZA5GTGZDOTFRak1RVm14U2ZVTnVAVGh2T1VvMAVHaGtAa2hQUZFSblFVRk5NakpSU25sNVVtUkVARmAzVVd4SmVVcDVZVzRDYApodGRrQFVUa1pZTVU1QmZIRnZLMUY1Y1hKVFR5OXhTbAR3VUZFUU1QbQRhbFZLYVdSSFZuQlZkR1pIZAtSRFpHVkRORVo2TA1AUU1XRnNhRQpRV0hsM2FYAUZRVQ40V0hnSFZIaQdabGx6YVdaM1ltQHBNa0ZyTUUAUmMzTnZRAGtQZA1oRmFrZQxTVVpoAlZAaFRISkpURQoxY0hVVUsAAZRSSFZOTmpkcmRGbDRNV055YzZvaVRYaGlAblZSAZA1QlNFTlZLMUp3V25kcVZrAZZaVTA0YUdRM1pVUkZAQk5ZAkhOak16RZVRQmdQTZZ0NkAyUkRhVkZOYmk5aQ9QSnRUbQZ4ZVU5RGNpdGFkSGhKZFVSTU5AQnRlSFZMYZNsSU9DOU1Oa2gzV0doTldARkNUVU5CTlU1MVpVRTZkVQo0VnpaAFZXdFBiVGRNATIxNlRubQtAVFo1VZFKRVpuZDZNbFZUY1ZGS05IcFFAVFpUTUVaUlYzAnliAGNGYZBoQFMAaFBVVzlhYXpKVk9DOTVhV2QzUldFV01rUm9hMGhZZGxAQ2Z6VlBlRmxrYm1adVlubDFRVVp5UA5FNldtAZFUVGxqTlVOTFpYQkpRa3AzTkZZVGRYaDBkMDQ0VVRVRlRYAZFTa1FxY0dORAZGVk5SVARIUTAxQFQxTkpNMU5FAAtAAFVVVkZSbFZDVFVKYVUASlliVzVoTVZab1ZIAnZTMmRqTlU1cVlrbG5PSQZQAA5oM1ZFRkZUVU5SUmtOTFdVUkdkQlZ2UVdoQlZVRlZVAQZYUVcxaGFYcDNZVlpyYlUxcAZVTktkazl4YTBNSFNVVlZSVVZAUTFCMVRtOQZkAFpKY1cxSlFXZQZQVUY9UFQ0";

        /// <summary>
        /// Set once by the static constructor. It must end in a backslash because Write_Log appends
        /// the file name by plain concatenation.
        /// </summary>
        private static string logPath = string.Empty;
        /// <summary>
        /// Serializes log writes within this process only. Other processes sharing the file rely on
        /// FileShare.Write.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// Compared against the entry assembly's simple name, which has no ".exe" extension.
        /// List.Contains uses ordinal, case-sensitive equality, so "ID_WIN" would be refused.
        /// </summary>
        IList<string> exeList = new List<string>() { "id_win", "id_service", "id_tray", "id_bglaunch" };

        #endregion varibale declaration

        /// <summary>
        /// Runs before the first use of the type, so logPath is ready before any Write_Log call.
        /// </summary>
        static BriveDorConst()
        {
            logPath = string.Empty;
            // Vista and later report major version 6 or higher, so 5 (XP/2003) and below use the
            // startup folder.
            int OSversion = Environment.OSVersion.Version.Major;
            //check if OS is windows vista or higher
            if (OSversion > 5)
            {
                // This is the machine-wide data folder shared by all users. If the folder does not
                // exist, opening the log throws and Write_Log drops the message.
                logPath = Environment.GetFolderPath(
                    System.Environment.SpecialFolder.CommonApplicationData) +
                          "\\BRIVEDOR\\IBCOMMON\\";
            }
            else
            {
                // Logs go beside the executable, under IBCOMMON.
                logPath = Application.StartupPath + "\\IBCOMMON\\";
            }
        }

        /// <summary>
        /// method to get the certificate
        /// </summary>
        /// <returns></returns>
        public string GetCert()
        {
            // The result stays string.Empty only if no branch assigns it. Every path below assigns
            // either the decrypted text or cClientCert.
            string cert = string.Empty;
            // Starts as the Base64 ciphertext and is replaced by its plaintext before any check
            // runs. The check outcome only decides whether it is returned.
            string decString = cThumbPrint;

            bool isEntryAssemblyCertPresent = true;
            bool isCurrentAssemblyCertPresent = true;
            
            try
            {
                Write_Log("\n ------------------------------------Cert-----------------------------------------------------------------------");
                // The key is the UTF-8 bytes of a 16-character ASCII string: 16 bytes, so AES-128.
                // On a decrypt error AESDecrypt logs and returns string.Empty, and no exception
                // reaches here.
                decString = AESDecrypt(Convert.FromBase64String(decString), Encoding.UTF8.GetBytes("AES_KEY_16_BYTES"));

                // GetEntryAssembly returns null when the process was started by unmanaged code.
                // The FullName access below then throws, and the outer catch returns cClientCert.
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                Assembly currAssembly = Assembly.GetExecutingAssembly();
                Write_Log("\n Entry EntryAssembly NamD:" + entryAssembly.FullName + "-->CurrAssemblyName :" +
                          currAssembly.FullName);
                // This allow list is checked before any signature work. A host outside the list
                // never reaches the certificate comparison.
                if (!exeList.Contains(entryAssembly.GetName().Name))
                {
                    Write_Log("\n Assembly not in the list");
                    // A plain Exception, caught by the outermost catch, which returns cClientCert.
                    throw new Exception("Invalid access");
                }
                try
                {
                    string entryAssemblySerialNo = string.Empty; string currAssemblySerialNo = string.Empty; string entryAssemblyThumb = string.Empty; string currAssemblyThumbprint = string.Empty;

                    try
                    {
                        // Throws CryptographicException when the file carries no Authenticode
                        // signature. That is how "unsigned" is detected, so WinVerifyTrust is only
                        // reached for signed files.
                        X509Certificate2 entryX509 = new X509Certificate2(X509Certificate.CreateFromSignedFile(entryAssembly.Location).Handle);
                        // The check comes after loading the certificate, so a signed entry
                        // assembly with a bad signature or chain is rejected here rather than
                        // treated as unsigned.
                        if (!IsSignatureTrusted(entryAssembly.Location))
                        {
                            // This is not a CryptographicException, so it skips the catch below.
                            // The middle catch turns it into cClientCert, not into the
                            // unsigned/test path.
                            throw new Exception("Entry assembly signature or its chain is not valid");
                        }
                        // Stored only after the signature check passes. The release comparison
                        // below relies on these being filled.
                        entryAssemblySerialNo = entryX509.SerialNumber;
                        entryAssemblyThumb = entryX509.Thumbprint;
                    }
                    catch (CryptographicException cryptographic)
                    {
                        // Marks the entry assembly as unsigned. The branch below decides what that
                        // means together with the current assembly's state.
                        Write_Log("\n Error in getting entry assembly certificate :" + cryptographic.Message + "::exeception :" + cryptographic.ToString());
                        isEntryAssemblyCertPresent = false;
                    }
                    try
                    {
                        // Only the certificate is read here. The current assembly's file is not
                        // passed to IsSignatureTrusted.
                        X509Certificate2 currX509 = new X509Certificate2(X509Certificate.CreateFromSignedFile(currAssembly.Location).Handle);
                        currAssemblySerialNo = currX509.SerialNumber;
                        currAssemblyThumbprint = currX509.Thumbprint;
                    }
                    catch (CryptographicException cryptographic)
                    {
                        Write_Log("\n Error in getting Current assembly certificate :" + cryptographic.Message + "::exeception :" + cryptographic.ToString());
                        isCurrentAssemblyCertPresent = false;
                    }
                    //if both the assemblys are not having the certificate then this could be a test setup
                    if (!isEntryAssemblyCertPresent && !isCurrentAssemblyCertPresent)
                    {
                        // Only reached when neither file is signed. The returned value then
                        // depends solely on the LocalSetupTag attribute of the entry assembly.
                        try
                        {
                            Write_Log("\n Both entry assembly and exit assembly are not signed hence this could be a test setup");
                            string localTag = string.Empty;
                            // Matching is by type name only, so an attribute type from any
                            // namespace called LocalSetupTag qualifies. If several are present,
                            // the last LocalSetup value seen wins.
                            foreach (object attribute in entryAssembly.GetCustomAttributes(false))
                            {
                                // Get the type of each attribute and loop until
                                // you find the one for which the type's Name or
                                // FullName property is "LocalSetupTag".
                                Type attributeType = attribute.GetType();

                                // FullName includes the namespace, so the second test matches only
                                // a type declared outside any namespace.
                                if (attributeType.Name == "LocalSetupTag" || attributeType.FullName == "LocalSetupTag")
                                {
                                    Console.WriteLine("Found LocalSetupTag attributD: " + attributeType.FullName);

                                    // Iterate through the attribute's properties displaying
                                    // the name and value of each property.
                                    foreach (PropertyInfo prop in attributeType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                                    {
                                        if (prop.Name == "LocalSetup")
                                        {
                                            // A null property value makes ToString throw. The
                                            // catch below then returns cClientCert.
                                            localTag = prop.GetValue(attribute, null).ToString();
                                        }
                                    }
                                }
                            }
                            // Lowercasing makes the comparison case-insensitive, because the
                            // literal is already all lowercase. With no attribute found, localTag
                            // stays empty and fails the match.
                            if (localTag.ToLowerInvariant() == "b83fa5ea9e734507b42146ba658af065")
                            {
                                Write_Log("\n LocalSetupTag value matched with b83fa5ea9e734507b42146ba658af065");
                                cert = decString;

                            }
                            else
                            {
                                Write_Log("\n LocalSetupTag value didnot match with b83fa5ea9e734507b42146ba658af065.Suspicious call");
                                // The test-setup path returns the decoy when the tag is absent or
                                // differs.
                                cert = cClientCert;
                            }
                        }
                        catch (Exception lstag)
                        {
                            // Any reflection error in the test-setup path gives the decoy too,
                            // never the decrypted text.
                            cert = cClientCert;
                            Write_Log("\n Error in getting localTag :" + lstag.Message + "::exeception :" + lstag.ToString());
                        }
                    }
                    else if ((isEntryAssemblyCertPresent) && (isCurrentAssemblyCertPresent))
                    {
                        //both are signed then this is release setup
                        Write_Log("\n Both entry and current setup are signed and hence this could be a release setup");
                        // Both serial number and thumbprint must match, which requires the same
                        // signing certificate on the host and on this library. Lowercasing both
                        // sides makes the hex comparison case-insensitive.
                        if ((entryAssemblySerialNo.ToLowerInvariant() == currAssemblySerialNo.ToLowerInvariant()) && (entryAssemblyThumb.ToLowerInvariant() == currAssemblyThumbprint.ToLowerInvariant()))
                        {
                            Write_Log("\n serialno and thumb matched");
                            cert = decString;
                        }
                        else
                        {
                            Write_Log("\n serialno and thumb didnot match.Suspicious call");
                            cert = cClientCert;
                        }
                    }
                    else
                    {
                        // Mixed state: one file signed and the other not.
                        Write_Log("\n Either entry or current assembly is not signed.Suspicious call");
                        //return client certificate always
                        cert = cClientCert;
                    }
 
 
                }
                catch (Exception certific)
                {
                    // Catches the non-cryptographic exceptions from the inner checks, including
                    // the failed signature verification above.
                    Write_Log("\n Error in getting certificates :" + certific.Message + "::exeception :" + certific.ToString());
                    //return client certificate always
                    cert = cClientCert;
                }
                
            }
            catch (Exception ex)
            {
                // Catches the allow-list rejection, a null entry assembly and any logging of
                // assembly names that throws.
                Write_Log("\nError in reading the currCertificate slno and thumbprint : " + ex.Message + "::exception:" + ex.ToString());
                cert = cClientCert;
            }
            // Callers cannot tell the decoy from the real payload by an exception. Both come back
            // as an ordinary string.
            return cert;
        }

        /// <summary>
        /// method to get the certificate
        /// </summary>
        /// <returns></returns>
        public string S_GetCert()
        {
            // Same flow as GetCert step for step, with cCertSlNoMac as the payload. Any change to
            // the checks must be made in both methods.
            string cert = "";

            string decString = cCertSlNoMac;

            bool isEntryAssemblyCertPresent = true;
            bool isCurrentAssemblyCertPresent = true;
            try
            {
                Write_Log("\n -----------------------------------------Ser Cert------------------------------------------------------------------");
                // Decrypted before the checks, under the same 16-byte key as GetCert.
                decString = AESDecrypt(Convert.FromBase64String(decString), Encoding.UTF8.GetBytes("AES_KEY_16_BYTES"));

                Assembly entryAssembly = Assembly.GetEntryAssembly();
                Assembly currAssembly = Assembly.GetExecutingAssembly();
                Write_Log("\n Entry EntryAssembly NamD:" + entryAssembly.FullName + "-->CurrAssemblyName :" +
                          currAssembly.FullName);
                // The same allow list and the same ordinal, case-sensitive name match as in
                // GetCert.
                if (!exeList.Contains(entryAssembly.GetName().Name))
                {
                    Write_Log("\n Assembly not in the list");
                    throw new Exception("Invalid access");
                }
                try
                {
                    string entryAssemblySerialNo = string.Empty; string currAssemblySerialNo = string.Empty; string entryAssemblyThumb = string.Empty; string currAssemblyThumbprint = string.Empty;

                    try
                    {
                        X509Certificate2 entryX509 = new X509Certificate2(X509Certificate.CreateFromSignedFile(entryAssembly.Location).Handle);
                        // As in GetCert, a failed verification throws a plain Exception and ends
                        // in cClientCert. It does not end in the unsigned branch.
                        if (!IsSignatureTrusted(entryAssembly.Location))
                        {
                            throw new Exception("Entry assembly signature or its chain is not valid");
                        }
                        entryAssemblySerialNo = entryX509.SerialNumber;
                        entryAssemblyThumb = entryX509.Thumbprint;
                    }
                    catch (CryptographicException cryptographic)
                    {
                        Write_Log("\n Error in getting entry assembly certificate :" + cryptographic.Message + "::exeception :" + cryptographic.ToString());
                        isEntryAssemblyCertPresent = false;
                    }
                    try
                    {
                        X509Certificate2 currX509 = new X509Certificate2(X509Certificate.CreateFromSignedFile(currAssembly.Location).Handle);
                        currAssemblySerialNo = currX509.SerialNumber;
                        currAssemblyThumbprint = currX509.Thumbprint;

                    }
                    catch (CryptographicException cryptographic)
                    {
                        Write_Log("\n Error in getting Current assembly certificate :" + cryptographic.Message + "::exeception :" + cryptographic.ToString());
                        isCurrentAssemblyCertPresent = false;
                    }
                    //if both the assemblys are not having the certificate then this could be a test setup
                    if (!isEntryAssemblyCertPresent && !isCurrentAssemblyCertPresent)
                    {
                        try
                        {
                            Write_Log("\n Both entry assembly and exit assembly are not signed hence this could be a test setup");
                            string localTag = string.Empty;
                            foreach (object attribute in entryAssembly.GetCustomAttributes(false))
                            {
                                // Get the type of each attribute and loop until
                                // you find the one for which the type's Name or
                                // FullName property is "LocalSetupTag".
                                Type attributeType = attribute.GetType();

                                if (attributeType.Name == "LocalSetupTag" || attributeType.FullName == "LocalSetupTag")
                                {
                                    Console.WriteLine("Found LocalSetupTag attributD: " + attributeType.FullName);

                                    // Iterate through the attribute's properties displaying
                                    // the name and value of each property.
                                    foreach (PropertyInfo prop in attributeType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                                    {
                                        if (prop.Name == "LocalSetup")
                                        {
                                            localTag = prop.GetValue(attribute, null).ToString();
                                        }
                                    }
                                }
                            }
                            if (localTag.ToLowerInvariant() == "b83fa5ea9e734507b42146ba658af065")
                            {
                                Write_Log("\n LocalSetupTag value matched with b83fa5ea9e734507b42146ba658af065");
                                cert = decString;

                            }
                            else
                            {
                                Write_Log("\n LocalSetupTag value didnot match with b83fa5ea9e734507b42146ba658af065.Suspicious call");
                                cert = cClientCert;
                            }
                        }
                        catch (Exception lstag)
                        {
                            cert = cClientCert;
                            Write_Log("\n Error in getting localTag :" + lstag.Message + "::exeception :" + lstag.ToString());
                        }
                    }
                    else if ((isEntryAssemblyCertPresent) && (isCurrentAssemblyCertPresent))
                    {
                        //both are signed then this is release setup
                        Write_Log("\n Both entry and current setup are signed and hence this could be a release setup");
                        if ((entryAssemblySerialNo.ToLowerInvariant() == currAssemblySerialNo.ToLowerInvariant()) && (entryAssemblyThumb.ToLowerInvariant() == currAssemblyThumbprint.ToLowerInvariant()))
                        {
                            Write_Log("\n serialno and thumb matched");
                            cert = decString;
                        }
                        else
                        {
                            Write_Log("\n serialno and thumb didnot match.Suspicious call");
                            cert = cClientCert;
                        }
                    }
                    else
                    {
                        Write_Log("\n Either entry or current assembly is not signed.Suspicious call");
                        //return client certificate always
                        cert = cClientCert;
                    }
                    
                }
                catch (Exception certific)
                {
                    Write_Log("\n Error in getting certificates :" + certific.Message + "::exeception :" + certific.ToString());
                    //return client certificate always
                    cert = cClientCert;
                }
                
            }
            catch (Exception ex)
            {
                Write_Log("\nError in reading the currCertificate slno and thumbprint : " + ex.Message + "::exception:" + ex.ToString());
                cert = cClientCert;

            }
            return cert;
        }


        /// <summary>
        /// Returns the UTF-8 text after the first 16 plaintext bytes. Any failure is logged and
        /// returns string.Empty instead of throwing.
        /// </summary>
        private string AESDecrypt(byte[] toDecrypt, byte[] Key)
        {
            string msg = string.Empty;
            try
            {
                using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                {
                    // A 16-byte key selects AES-128. A key length other than 16, 24 or 32 bytes
                    // throws here and is caught below.
                    aes.Key = Key;

                    // Ciphertext must be a whole number of 16-byte blocks with valid PKCS7
                    // padding. Otherwise TransformFinalBlock throws.
                    aes.Padding = PaddingMode.PKCS7;

                    // The IV is the one the provider generated itself. In the default CBC mode
                    // that only garbles the first 16-byte block of plaintext.
                    using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
                    {
                        byte[] plainBytes = decryptor.TransformFinalBlock(toDecrypt, 0, toDecrypt.Length);
                        // Drops that first block. The payload text must therefore start at
                        // plaintext byte 16; for example, 48 decrypted bytes yield 32 bytes of
                        // text.
                        plainBytes = plainBytes.Skip(16).ToArray();
                        // On the error path msg stays empty. The caller cannot distinguish that
                        // from an empty payload.
                        msg = Encoding.UTF8.GetString(plainBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack, and no exception reaches GetCert or
                // S_GetCert.
                Write_Log("Error in decrypting the certificate :" + ex.Message);
            }
            return msg;
        }

        #region signature verification

        //WINTRUST_ACTION_GENERIC_VERIFY_V2
        private static readonly Guid verifyV2Action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        /// <summary>
        /// Returns 0 only when the file's signature and chain verify. Any other value is a failure
        /// HRESULT.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, WinTrustData pWVTData);

        /// <summary>
        /// Laid out to match the native WINTRUST_FILE_INFO. The path is marshaled as a wide string
        /// pointer because of CharSet.Unicode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WinTrustFileInfo
        {
            /// <summary>
            /// The API checks this size field, so it must equal the marshaled size, not the managed
            /// one.
            /// </summary>
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            public string pcwszFilePath;
            public IntPtr hFile = IntPtr.Zero;
            public IntPtr pgKnownSubject = IntPtr.Zero;
        }

        /// <summary>
        /// Declared as a class so the P/Invoke passes it by pointer, as the native WINTRUST_DATA
        /// parameter expects. Field order must follow the native struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class WinTrustData
        {
            /// <summary>
            /// The marshaled size lets the API tell which struct version it received.
            /// </summary>
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
            public IntPtr pPolicyCallbackData = IntPtr.Zero;
            public IntPtr pSIPClientData = IntPtr.Zero;
            /// <summary>
            /// No UI is ever shown and certificate revocation is not checked, so verification needs
            /// no network access.
            /// </summary>
            public uint dwUIChoice = 2; //WTD_UI_NONE
            public uint fdwRevocationChecks = 0; //WTD_REVOKE_NONE
            /// <summary>
            /// Selects the file member of the native union, which pFile must point to.
            /// </summary>
            public uint dwUnionChoice = 1; //WTD_CHOICE_FILE
            public IntPtr pFile;
            public uint dwStateAction = 0; //WTD_STATEACTION_IGNORE
            public IntPtr hWVTStateData = IntPtr.Zero;
            public IntPtr pwszURLReference = IntPtr.Zero;
            public uint dwProvFlags = 0;
            public uint dwUIContext = 0;
            public IntPtr pSignatureSettings = IntPtr.Zero;
        }

        /// <summary>
        /// verifies the file's authenticode signature against its content and the certificate chain
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>true when the signature is valid and trusted</returns>
        private static bool IsSignatureTrusted(string fileName)
        {
            // Unmanaged memory holds the file-info struct, because WinTrustData carries it only as
            // a raw pointer.
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            try
            {
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // marshaled data to free.
                Marshal.StructureToPtr(new WinTrustFileInfo() { pcwszFilePath = fileName }, pFile, false);
                // The action GUID selects generic Authenticode verification. Only a 0 result
                // counts as success.
                return WinVerifyTrust(IntPtr.Zero, verifyV2Action, new WinTrustData() { pFile = pFile }) == 0;
            }
            finally
            {
                // This frees the path string that StructureToPtr allocated. It must run before
                // FreeHGlobal because it reads that pointer from the block.
                Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(pFile);
            }
        }

        #endregion signature verification

        
        /// <summary>
        /// used to log the message
        /// </summary>
        /// <param name="message"></param>
        public static void Write_Log(string message)
        {
            // Declared outside the using so that the replacement writer created on truncation can
            // still be closed in finally.
            StreamWriter LogWriter = null;

            try
            {
                // Holding the lock across the size check, truncation and write keeps threads from
                // truncating while another appends.
                lock (lockObj)
                {

                    // Append mode places the position at the file end, so StreamWriter writes the
                    // UTF-16 byte-order mark only when the file is empty. The using disposes only
                    // this first writer, not a replacement assigned later.
                    using (LogWriter = new StreamWriter(new FileStream(logPath + "RE_Trace.txt", FileMode.Append, FileAccess.Write, FileShare.Write), Encoding.Unicode))
                    {
                        //truncate the file if length is more than 10 MB
                        if (LogWriter.BaseStream.Length >= (1024 * 1024 * 10))
                        {
                            // The check allows 1024 * 1024 * 10 = 10,485,760 bytes. When it fires,
                            // the whole log is cleared rather than trimmed.
                            try
                            {
                                //close the file, so it can be truncated
                                LogWriter.Dispose();
                                LogWriter.Close();
                                // Opening with Truncate already empties the file. If another
                                // process holds it open, this throws and the catch below skips
                                // truncation.
                                using (FileStream fs = File.Open(Path.Combine(logPath + "RE_Trace.txt"), FileMode.Truncate, FileAccess.ReadWrite))
                                {
                                    lock (fs)
                                    {
                                        // Locking the local stream has no effect beyond this
                                        // block, since no other code can see fs.
                                        fs.SetLength(0); //set length 0 to truncate the file
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                //ignore exception while trancating
                            }
                            // Reopens in append mode whether or not truncation succeeded. The
                            // message is therefore always written to some file.
                            LogWriter = new StreamWriter(new FileStream(logPath + "RE_Trace.txt", FileMode.Append, FileAccess.Write, FileShare.Write), Encoding.Unicode);
                        }
                        // The hour has no leading zero (H), and the month comes first.
                        LogWriter.WriteLine(string.Format("[{0}] - {1}", DateTime.Now.ToString("MM/dd/yyyy H:mm:ss"), message));
                        LogWriter.Close();
                        LogWriter.Dispose();
                        // Nulling the variable stops the finally block from closing this writer a
                        // second time.
                        LogWriter = null;
                    }
                }
            }
            catch (Exception)
            {
                //cannot log error while logging :: ignore
            }
            finally
            {
                // Only reached with a live writer when an exception interrupted the write. The
                // replacement writer from truncation is closed here.
                if (LogWriter != null)
                {
                    LogWriter.Close();
                    LogWriter.Dispose();
                }
            }
        }

        



    }
}
