/* Stand-in for the Windows advapi32.dll: the CryptoAPI calls of LibMyType's EDC (MD5 of a password, an RC4 key
   derived from it, encrypt in place). MD5 comes from the machine's libcrypto, RC4 is done here.
   Built by Directory.Build.targets into libadvapi32.so (linked with -lcrypto). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>

typedef int BOOL;
#define CALG_MD5 0x8003
#define CALG_RC4 0x6801

typedef struct
{
    EVP_MD_CTX *md;
    unsigned char digest[16];
    int done;
} HASH;

typedef struct
{
    unsigned char key[16], s[256], i, j;
} KEY;

/* Declared CharSet.Unicode, so Mono looks for the W name. The provider is only a token. */
BOOL CryptAcquireContextW(uintptr_t *prov, const uint16_t *container, const uint16_t *provider, uint32_t type, uint32_t flags)
{
    *prov = 1;
    return 1;
}

BOOL CryptReleaseContext(uintptr_t prov, uint32_t flags)
{
    return prov == 1;
}

BOOL CryptCreateHash(uintptr_t prov, uint32_t alg, uintptr_t key, uint32_t flags, HASH **hash)
{
    HASH *h;
    if (alg != CALG_MD5 || !(h = calloc(1, sizeof *h)))
        return 0;
    h->md = EVP_MD_CTX_new();
    if (!h->md || !EVP_DigestInit_ex(h->md, EVP_md5(), NULL))
    {
        EVP_MD_CTX_free(h->md);
        free(h);
        return 0;
    }
    *hash = h;
    return 1;
}

BOOL CryptHashData(HASH *hash, const unsigned char *data, uint32_t len, uint32_t flags)
{
    return hash && !hash->done && EVP_DigestUpdate(hash->md, data, len);
}

BOOL CryptDestroyHash(HASH *hash)
{
    if (!hash)
        return 0;
    EVP_MD_CTX_free(hash->md);
    free(hash);
    return 1;
}

static void rc4_init(KEY *k)
{
    int i, j = 0;
    unsigned char t;
    for (i = 0; i < 256; i++)
        k->s[i] = (unsigned char)i;
    for (i = 0; i < 256; i++)
    {
        j = (j + k->s[i] + k->key[i % 16]) & 255;
        t = k->s[i];
        k->s[i] = k->s[j];
        k->s[j] = t;
    }
    k->i = k->j = 0;
}

/* The 128-bit RC4 key is the MD5 value; the hash is finished by this. */
BOOL CryptDeriveKey(uintptr_t prov, int32_t alg, HASH *hash, uint32_t flags, KEY **key)
{
    KEY *k;
    if (alg != CALG_RC4 || !hash || !(k = calloc(1, sizeof *k)))
        return 0;
    if (!hash->done && !EVP_DigestFinal_ex(hash->md, hash->digest, NULL))
    {
        free(k);
        return 0;
    }
    hash->done = 1;
    memcpy(k->key, hash->digest, 16);
    rc4_init(k);
    *key = k;
    return 1;
}

/* RC4 over data in place; after the final part the key starts again. */
static BOOL rc4(KEY *k, int final, unsigned char *data, uint32_t len)
{
    unsigned char t;
    uint32_t n;
    if (!k)
        return 0;
    for (n = 0; n < len; n++)
    {
        k->i = (unsigned char)(k->i + 1);
        k->j = (unsigned char)(k->j + k->s[k->i]);
        t = k->s[k->i];
        k->s[k->i] = k->s[k->j];
        k->s[k->j] = t;
        data[n] ^= k->s[(unsigned char)(k->s[k->i] + k->s[k->j])];
    }
    if (final)
        rc4_init(k);
    return 1;
}

BOOL CryptEncrypt(KEY *key, HASH *hash, int final, uint32_t flags, unsigned char *data, uint32_t *len, uint32_t buflen)
{
    return *len <= buflen && rc4(key, final, data, *len);
}

BOOL CryptDestroyKey(KEY *key)
{
    free(key);
    return key != NULL;
}
